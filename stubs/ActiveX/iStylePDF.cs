// Stand-in for the iStylePDF ActiveX viewer (AxiStylePDF.AxSPApplication) and the iStylePDF objects
// it hands out. It is not a renderer: it opens, saves and closes the file it is given, and its
// add-ins count the seals (signature dictionaries) that the open document holds.
using System;
using System.ComponentModel;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using iStylePDF;

namespace iStylePDF
{
    public class SPCOMAddin
    {
        public string ProgId { get; internal set; }
        public object Object { get; internal set; }
    }

    public class SPCOMAddins
    {
        internal SPCOMAddin[] items = new SPCOMAddin[0];
        public int Count { get { return items.Length; } }
        public SPCOMAddin this[int index] { get { return items[index]; } }
    }

    public class SPOptions
    {
        public bool TabBarVisible { get; set; } = true;
    }

    public class SPCommandBar
    {
        public string Name { get; internal set; }
        public bool Visible { get; set; } = true;
    }

    public class SPCommandBars
    {
        internal SPCommandBar[] items = new SPCommandBar[0];
        public int Count { get { return items.Length; } }
        public SPCommandBar this[int index] { get { return items[index]; } }
    }

    public class SPDocument
    {
        private readonly SPDocuments owner;
        internal byte[] Content;
        private readonly string fullName;

        internal SPDocument(SPDocuments owner, string fileName)
        {
            this.owner = owner;
            fullName = fileName;
            Content = File.ReadAllBytes(fileName);
        }

        public void Save()
        {
            Save(fullName);
        }

        public void Save(object fileName)
        {
            File.WriteAllBytes((string)fileName, Content);
        }

        public void Close()
        {
            owner.ActiveDocument = null;
        }
    }

    public class SPDocuments
    {
        /// <summary>The open document, null when none is open.</summary>
        public SPDocument ActiveDocument { get; internal set; }

        public SPDocument Open(object fileName, object password = null, object readOnly = null, object format = null)
        {
            ActiveDocument = new SPDocument(this, (string)fileName);
            return ActiveDocument;
        }
    }

    /// <summary>Add-in "KingGrid.iWebPDF2015": the seal tools.</summary>
    public class SignatureAddin
    {
        public bool ShowMarks { get; set; }

        public void addSignTextInfo(string text, int x, int y, int page, int mode, int fontSize, string fontName, int red, int green, int blue)
        {
        }

        public void EnableTools(string name, int index)
        {
        }
    }

    /// <summary>Add-in "KingGrid.iWebPDFFun": questions about the open document.</summary>
    public class FunctionAddin
    {
        private static readonly Regex Seal = new Regex(@"/Type\s*/Sig\b");
        private readonly SPDocuments documents;

        internal FunctionAddin(SPDocuments documents)
        {
            this.documents = documents;
        }

        public int SignatureCount()
        {
            return documents.ActiveDocument == null ? 0 : CountSeals(documents.ActiveDocument.Content);
        }

        internal static int CountSeals(byte[] pdf)
        {
            return Seal.Matches(System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(pdf)).Count;
        }
    }
}

namespace AxiStylePDF
{
    public class _ISPApplicationEvents_OnAddSignatureEvent : EventArgs
    {
    }

    public class _ISPApplicationEvents_OnDelSignatureEvent : EventArgs
    {
    }

    public delegate void _ISPApplicationEvents_OnAddSignatureEventHandler(object sender, _ISPApplicationEvents_OnAddSignatureEvent e);
    public delegate void _ISPApplicationEvents_OnDelSignatureEventHandler(object sender, _ISPApplicationEvents_OnDelSignatureEvent e);

    public class AxSPApplication : Control, ISupportInitialize
    {
        public AxSPApplication()
        {
            Documents = new SPDocuments();
            COMAddins = new SPCOMAddins
            {
                items = new[]
                {
                    new SPCOMAddin { ProgId = "KingGrid.iWebPDF2015", Object = new SignatureAddin() },
                    new SPCOMAddin { ProgId = "KingGrid.Handwritting", Object = new object() },
                    new SPCOMAddin { ProgId = "KingGrid.iWebPDFFun", Object = new FunctionAddin(Documents) },
                }
            };
            CommandBars = new SPCommandBars
            {
                items = new[] { new SPCommandBar { Name = "Standard" }, new SPCommandBar { Name = "DzqzPopup" }, new SPCommandBar { Name = "SigPopup" } }
            };
        }

        public SPCOMAddins COMAddins { get; private set; }
        public SPOptions Options { get; } = new SPOptions();
        public SPCommandBars CommandBars { get; private set; }
        public SPDocuments Documents { get; private set; }
        public AxHost.State OcxState { get; set; }

        public event _ISPApplicationEvents_OnAddSignatureEventHandler OnAddSignature;
        public event _ISPApplicationEvents_OnDelSignatureEventHandler OnDelSignature;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

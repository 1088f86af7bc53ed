// Stand-in for the iStylePDF ActiveX viewer (AxiStylePDF.AxSPApplication) and the iStylePDF objects
// it hands out. It is not a renderer: it opens, saves and closes the file it is given. The seal tools
// that EnableTools names show as buttons that add a seal to the open document, and the add-ins count
// the seals (signature dictionaries) that it holds.
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using AxiStylePDF;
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
        private readonly AxSPApplication viewer;
        private string text;

        internal SignatureAddin(AxSPApplication viewer)
        {
            this.viewer = viewer;
        }

        public bool ShowMarks { get; set; }

        public void addSignTextInfo(string text, int x, int y, int page, int mode, int fontSize, string fontName, int red, int green, int blue)
        {
            this.text = text;
        }

        /// <summary>Shows the seal tool as a button: pressing it seals the open document.</summary>
        public void EnableTools(string name, int index)
        {
            Button tool = new Button { Text = name, Dock = DockStyle.Top, TabIndex = index };
            tool.Click += (s, e) =>
            {
                SPDocument document = viewer.Documents.ActiveDocument;
                if (document != null)
                {
                    document.Content = Seal.Add(document.Content, text);
                    viewer.RaiseAddSignature();
                }
            };
            viewer.Controls.Add(tool);
        }
    }

    /// <summary>Add-in "KingGrid.iWebPDFFun": questions about the open document.</summary>
    public class FunctionAddin
    {
        private readonly SPDocuments documents;

        internal FunctionAddin(SPDocuments documents)
        {
            this.documents = documents;
        }

        public int SignatureCount()
        {
            return documents.ActiveDocument == null ? 0 : Seal.Count(documents.ActiveDocument.Content);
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

    /// <summary>
    /// Derives from Control rather than AxHost, which a generated ActiveX wrapper derives from, so
    /// no COM control is ever created.
    /// </summary>
    public class AxSPApplication : Control, ISupportInitialize
    {
        public AxSPApplication()
        {
            Documents = new SPDocuments();
            COMAddins = new SPCOMAddins
            {
                items = new[]
                {
                    new SPCOMAddin { ProgId = "KingGrid.iWebPDF2015", Object = new SignatureAddin(this) },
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
        /// <summary>
        /// Only stored in this stub; in an AxHost wrapper, OcxState carries the persisted state
        /// applied when the ActiveX control is created.
        /// </summary>
        public AxHost.State OcxState { get; set; }

        public event _ISPApplicationEvents_OnAddSignatureEventHandler OnAddSignature;
        public event _ISPApplicationEvents_OnDelSignatureEventHandler OnDelSignature;

        internal void RaiseAddSignature()
        {
            OnAddSignature?.Invoke(this, new _ISPApplicationEvents_OnAddSignatureEvent());
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

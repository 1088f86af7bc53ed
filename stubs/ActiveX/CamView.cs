// Stand-in for the CamView ActiveX PDF viewer (AxCamView.AxCamViewOCX). It is not a renderer: it
// opens, saves and closes the file it is given, adds seals to it and counts the seals in it.
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace AxCamView
{
    public class AxCamViewOCX : Control, ISupportInitialize
    {
        private string file;
        private byte[] content;
        private bool changed;

        public bool bShowToolbar { get; set; }
        public bool bShowMenu { get; set; }
        public bool bShowBookMark { get; set; }
        public string addCertIsseurName { get; set; }
        public int Ctlregion { get; set; }
        public AxHost.State OcxState { get; set; }

        /// <summary>Signing is allowed while a document is open.</summary>
        public bool bAllowSign { get { return content != null; } }

        /// <summary>False from a seal until the document is saved.</summary>
        public bool bSaved { get { return !changed; } }

        public int signCountOfALL
        {
            get { return content == null ? 0 : Seal.Count(content); }
        }

        public new event EventHandler OnClick;

        public AxCamViewOCX()
        {
            Click += (s, e) => OnClick?.Invoke(this, e);
        }

        public void show()
        {
            Visible = true;
        }

        public void open(string fileName)
        {
            content = File.ReadAllBytes(fileName);
            file = fileName;
            changed = false;
        }

        public void signInPDF(bool allPages)
        {
            content = Seal.Add(content, "");
            changed = true;
        }

        public void save(string fileName, string password)
        {
            File.WriteAllBytes(string.IsNullOrEmpty(fileName) ? file : fileName, content);
            changed = false;
        }

        public void closeFile()
        {
            content = null;
            file = null;
            changed = false;
        }

        public void close()
        {
            closeFile();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

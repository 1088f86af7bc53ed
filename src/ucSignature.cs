/*
 * Shows a PDF in a viewer ActiveX control and lets the user open, sign one page or all pages, save
 * and submit it. Init downloads the document named by a SignPdfInfo into the download folder,
 * refusing any path that resolves outside it, and then opens it. SignMode 0 is a local mode: the
 * user picks a file and saves a copy. Any other mode works on the downloaded file and submits it
 * through HttpRequstHelper. FromResult is shared state that callers read after Init or submit, and
 * the switch button saves the file, closes the viewer and passes the file to the main window's
 * QR-code control.
 */
using GSignatureApplication.Entity;
using GSignatureApplication.Util;
using System;
using System.Drawing;
using Visibility = System.Windows.Visibility;
using System.Windows.Forms;


namespace GSignatureApplication
{
    public partial class ucSignature :  UserControl
    {
        /// <summary>
        /// Main window passed to Init; it stays null until Init runs, and btnSwitchToMCASign_Click
        /// uses that to choose between the local and the downloaded-file paths.
        /// </summary>
        private Main win;
        /// <summary>
        /// Read by Load, OpenFile and Save: 0 gives the local-file layout and saves to PdfFile, any
        /// other value saves to SignPdf.savePath. Load reads it only once, so set it before the
        /// control loads.
        /// </summary>
        public int SignMode;
        public ucSignature()
        {
            InitializeComponent();
            InitCamViewer();
        }

        public SignPdfInfo SignPdf { get; set; }
        public  string PdfFile { get; set; }
        /// <summary>
        /// Starts as Yes. A failed download or a refused submit sets it to No, and a good download
        /// or submission sets it to Yes. An exception during submit leaves it unchanged.
        /// </summary>
        internal DialogResult FromResult = DialogResult.Yes;
        private void InitCamViewer()
        {
            axCamViewOCX1.bShowToolbar = true;
            axCamViewOCX1.bShowMenu = false;
            axCamViewOCX1.bShowBookMark = true;

            axCamViewOCX1.addCertIsseurName = "Public Trust Root CA" ;
            axCamViewOCX1.addCertIsseurName = "Public Trust CA-2";
            axCamViewOCX1.addCertIsseurName = "Public Trust CA-1";
            axCamViewOCX1.addCertIsseurName = "BJCA";
            axCamViewOCX1.addCertIsseurName = "RSARootCA";

            axCamViewOCX1.Ctlregion = 13;
            axCamViewOCX1.show();
            // Any click inside the viewer saves at once. Save writes nothing while bSaved is true.
            axCamViewOCX1.OnClick += (s, o) =>
            {
                Save();
            };

        }
        /// <summary>
        /// A missing attachId returns before SignPdf is replaced, so the previous document stays
        /// current. With needDownload false, source.savePath is opened exactly as given.
        /// </summary>
        public void Init(SignPdfInfo source, Main win,bool needDownload = true)
        {
            this.win = win;
            if (string.IsNullOrEmpty(source.attachId))
            {
                MessageBox.Show("文件标识缺失，无法下载！");
                return;
            }
            SignPdf = source;

            if (needDownload)
            {
                LoggingService.WriteLog("Init()");
                LoggingService.WriteLog("Init" + Config.DownloadUrl);
                var overWriteBefore = false;
                var url = Config.DownloadUrl + "attach/download?attachId=" + SignPdf.attachId;
                LoggingService.WriteLog(url);

                // Path.Combine returns savePath alone if it is rooted, and ".." segments can climb
                // out of the folder. IsInsideFolder rejects both cases before anything is
                // downloaded.
                var filename = System.IO.Path.Combine(Config.DownFolder, SignPdf.savePath);
                if (!IsInsideFolder(Config.DownFolder, filename))
                {
                    FromResult = DialogResult.No;
                    axCamViewOCX1.close();
                    MessageBox.Show("文件不存在或者下载失败！");
                    return;
                }

                LoggingService.WriteLog(url);
                // The flow goes on if the download succeeds or if a file already exists at the
                // target. For example, a failed download with an earlier copy on disk still opens
                // that copy.
                if (!FileHelper.download(url, filename, overWriteBefore) && !System.IO.File.Exists(filename))
                {
                    FromResult = DialogResult.No;
                    axCamViewOCX1.close();
                    MessageBox.Show("文件不存在或者下载失败！");
                    return;
                }
                else
                {
                    FromResult = DialogResult.Yes;
                }
                // source and SignPdf are the same object, so the OpenFile call below opens this
                // combined full path.
                SignPdf.savePath = filename;
            }
            OpenFile(source.savePath);
        }

        /// <summary>
        /// Example: base "C:\down" becomes "C:\down\", and "C:\down\..\x.pdf" normalizes to
        /// "C:\x.pdf" and fails. The trailing separator keeps "C:\downloads\a.pdf" from matching.
        /// An empty base means the current directory, and any exception from GetFullPath returns
        /// false.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            try
            {
                var root = System.IO.Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
                if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    root += System.IO.Path.DirectorySeparatorChar;
                }
                var full = System.IO.Path.GetFullPath(path);
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Mode 0 disables signing and saving until a file is opened, and moves save into the
        /// hidden submit slot. Otherwise each remaining button shifts one slot left. The moves run
        /// right to left so that each button reads its neighbour's location before that location is
        /// overwritten.
        /// </summary>
        private void ucSignature_Load(object sender, EventArgs e)
        {
            if (this.SignMode == 0)
            {
                picBtnSaveFile.Enabled = false;
                picbtnBatSign.Enabled = false;
                picbtnSign.Enabled = false;
                btnSwitchToMCASign.Visible = true;
                picbtnSubmit.Visible = false;
                picBtnSaveFile.Location = picbtnSubmit.Location;
            }
            else
            {
                picbtnOpenFile.Visible = false;
                picBtnSaveFile.Visible = false;
                picbtnSubmit.Location = picbtnBatSign.Location;
                picbtnBatSign.Location = picbtnSign.Location;
                picbtnSign.Location = picbtnOpenFile.Location;


            }
        }

        private void picbtnOpenFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.DefaultExt = ".pdf";
            fileDialog.Filter = "待签文件 (.pdf)|*.pdf";
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                PdfFile = fileDialog.FileName;
                OpenFile(fileDialog.FileName);
            }
        }

         /// <summary>
         /// Re-enables the buttons that Load disabled in mode 0.
         /// </summary>
         public void OpenFile(string file)
        {
            axCamViewOCX1.open(file);
            if (this.SignMode == 0)
            {
                picBtnSaveFile.Enabled = true;
                picbtnBatSign.Enabled = true;
                picbtnSign.Enabled = true;
            }

        }

        /// <summary>
        /// The result of SignFile is ignored, so Save runs even when bAllowSign is false.
        /// </summary>
        private void picbtnSign_Click(object sender, EventArgs e)
        {
            SignFile(false);
            Save();
        }

        private void picbtnBatSign_Click(object sender, EventArgs e)
        {
            SignFile(true);
            Save();
        }
        private bool SignFile(bool IsSignAllPages)
        {
            if (axCamViewOCX1.bAllowSign)
            {
                axCamViewOCX1.signInPDF(IsSignAllPages);
                return true;
            }

            return false;
        }
        /// <summary>
        /// Returns true when the viewer already reports saved or when save does not throw. Any
        /// exception is swallowed and gives false.
        /// </summary>
        public bool Save()
        {
            bool success = false;
            try
            {
                if (!axCamViewOCX1.bSaved)
                {
                    var fileName = SignMode == 0 ? this.PdfFile : this.SignPdf.savePath;
                    axCamViewOCX1.save(fileName,"");

                }
                success = true;
            }
            catch(Exception)
            {
                success = false;
            }

            return success; 
          
        }
        /// <summary>
        /// Needs at least one signature in the whole document, then a successful Save, then the
        /// upload. Debug mode skips the upload and counts it as done. A false from SubmitFile shows
        /// nothing and leaves FromResult as it was.
        /// </summary>
        private void picbtnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                if (axCamViewOCX1.signCountOfALL <= 0)
                {
                    MessageBox.Show("请完成签章后提交文件！");
                    this.FromResult = DialogResult.No;
                    return;
                }

                if (!Save())
                {
                    MessageBox.Show("提交失败！");
                    this.FromResult = DialogResult.No;
                    return;
                }

                bool submitted = false;
                if (Config.IsDebug)
                {
                    submitted = true;
                }
                else
                {
                 
                    submitted = HttpRequstHelper.SubmitFile(this.SignPdf);
                }
                if (submitted)
                {
                    this.FromResult = DialogResult.Yes;
                    MessageBox.Show("提交成功！");
                    axCamViewOCX1.closeFile();
                }
            }
            catch (Exception ex)
            {
                LoggingService.WriteLog(ex.Message);
                MessageBox.Show("提交失败！");
            }

        }

        /// <summary>
        /// Writes the viewer's current document to a chosen path, by default the desktop under the
        /// opened file's name, then opens Explorer with that file selected. Failures are only
        /// logged.
        /// </summary>
        private void picBtnSaveFile_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            var filter = "签章文件|*.PDF";
            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            saveFileDialog.FileName = System.IO.Path.GetFileName(PdfFile);
            saveFileDialog.Filter = filter;
            if (saveFileDialog.ShowDialog()==DialogResult.OK && !string.IsNullOrEmpty( saveFileDialog.FileName))
            {
                try
                {
                    axCamViewOCX1.save(saveFileDialog.FileName, "");
                    MessageBox.Show("保存成功！");
                    System.Diagnostics.Process.Start("explorer.exe", "/select,\""+ saveFileDialog.FileName + "\"");
                }
                catch(Exception ex)
                {
                    LoggingService.WriteLog(ex.Message);
                }

            }
          
        }

        /// <summary>
        /// Keeps the viewer 3 px narrower and 21 px shorter than the control, e.g. 800x462 gives
        /// 797x441.
        /// </summary>
        private void ucSignature_Resize(object sender, EventArgs e)
        {
            this.axCamViewOCX1.Size = new Size(this.Width-3,this.Height-21);
        }

        /// <summary>
        /// Closes the document first and then the viewer. The switch handler calls this before
        /// hiding this host.
        /// </summary>
        public void Close()
        {
            this.axCamViewOCX1.closeFile();
            this.axCamViewOCX1.close();
        }

        /// <summary>
        /// If Init was never called or the main window has no LoginType, the local file is used,
        /// and nothing happens while PdfFile is empty. Otherwise SignPdf goes to the QR-code
        /// control, and if its Init reports No, the main window falls back to its grid.
        /// </summary>
        private void btnSwitchToMCASign_Click(object sender, EventArgs e)
        {
            if(win == null || !App.mainWin.VM.LoginType.HasValue)
            {
                if (!string.IsNullOrEmpty(PdfFile))
                {
                    axCamViewOCX1.save(PdfFile, "");
                    
                    Close();
                    App.mainWin.wfhost.Visibility = Visibility.Collapsed;
                    App.mainWin.wfhostQRCode.Visibility = Visibility.Visible;
                    App.mainWin.ucSignQRCode.InitLocalSign(PdfFile);
                }
               
            }
            else
            {
                axCamViewOCX1.save(SignPdf.savePath, "");

                Close();
                win.wfhost.Visibility = Visibility.Collapsed;
                win.wfhostQRCode.Visibility = Visibility.Visible;
                win.ucSignQRCode.Init(SignPdf, win,false,true);

                if (win.ucSignQRCode.FromResult == DialogResult.No)
                {
                    win.wfhost.Visibility = Visibility.Collapsed;
                    win.grid.Visibility = Visibility.Visible;
                    win.wfhostQRCode.Visibility = Visibility.Collapsed;
                }
            }

         

        }
    }
}

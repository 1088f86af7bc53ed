/*
 * Hosts a PDF ActiveX control inside a WinForms user control and drives opening, sealing, saving
 * and submitting one PDF at a time. At construction it collects three add-in objects from the
 * control, and later calls two of them late-bound through dynamic. Init downloads the file
 * described by a SignPdfInfo into the download folder, rejecting paths that escape it, then sets
 * the seal text, opens the file and records the starting seal count. Submit and save-as check the
 * current seal count before saving the active document, and FromResult reports Yes or No to the
 * caller. The switch button saves, closes and hands the document to the main window's QR-code
 * view.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using GSignatureApplication.Entity;
using GSignatureApplication.Properties;
using GSignatureApplication.Util;
using AxiStylePDF;
using GSignatureApplication.Controls;

namespace GSignatureApplication
{
    public class ucJinGeSignature : UserControl
    {
        /// <summary>
        /// Filled in InitSignature from the add-in whose ProgId matches; stays null when none
        /// matches, so the dynamic calls on m_Sig and m_Fun would then throw at run time.
        /// </summary>
        public object m_Hand;
        public object m_Sig;
        public object m_Fun;

        /// <summary>
        /// Main window passed to Init; stays null until Init runs, and btnSwitchToMCASign_Click
        /// picks its branch on that.
        /// </summary>
        Main win = null;

        /// <summary>
        /// Read once in the Load handler: 0 shows open and save-as, and any other value shows
        /// submit instead, so it must be set before the control loads.
        /// </summary>
        public int SignMode = 0;

        /// <summary>
        /// Seal count taken right after Init opens the file; pdfIsChange and the submit check
        /// compare the live count against it.
        /// </summary>
        public int originSignCount = 0;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panelHeaderLeft;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ImageList imageListClose;
        private GSignatureApplication.Controls.PicButton picbtnBatSign;
        internal GSignatureApplication.Controls.PicButton picbtnSubmit;
        private System.Windows.Forms.ImageList imageListOpen;
        private System.Windows.Forms.ImageList imageListSign;
        private System.Windows.Forms.ImageList imageListSubmit;
        private GSignatureApplication.Controls.PicButton picbtnSign;
        private System.Windows.Forms.ImageList imageListBatSign;
        private GSignatureApplication.Controls.PicButton picbtnOpenFile;
        internal GSignatureApplication.Controls.PicButton picBtnSaveFile;
        private System.Windows.Forms.ImageList imageListSave;
        private System.Windows.Forms.Panel panelHeaderRight;
        public GSignatureApplication.Controls.PicButton picBtnClose;
        public System.Windows.Forms.Button btnSwitchToMCASign;
        private AxiStylePDF.AxSPApplication axiStylePDF;

        /// <summary>
        /// Outcome flag read by the hosting window: Yes by default, No when a path is rejected, a
        /// download leaves no file, or a submit or save-as check fails.
        /// </summary>
        internal System.Windows.Forms.DialogResult FromResult = System.Windows.Forms.DialogResult.Yes;

        public ucJinGeSignature()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because axiStylePDF is only created there.
            InitSignature();
        }
        /// <summary>
        /// 待处理PDF文件
        /// </summary>
        public SignPdfInfo SignPdf { get; set; }

        /// <summary>
        /// pdf文件本地地址
        /// </summary>
        public string PdfFile { get; set; }

        #region 初始化
        /// <summary>
        /// 对象初始化
        /// </summary>
        private void InitSignature()
        {
            // Every add-in is checked; if two share a ProgId, the later one wins.
            int addinCount = axiStylePDF.COMAddins.Count;
            for (int i = 0; i < addinCount; ++i)
            {
                if ("KingGrid.iWebPDF2015" == this.axiStylePDF.COMAddins[i].ProgId)
                {
                    this.m_Sig = this.axiStylePDF.COMAddins[i].Object;
                }
                else if ("KingGrid.Handwritting" == this.axiStylePDF.COMAddins[i].ProgId)
                {
                    this.m_Hand = this.axiStylePDF.COMAddins[i].Object;
                }
                else if ("KingGrid.iWebPDFFun" == this.axiStylePDF.COMAddins[i].ProgId)
                {
                    this.m_Fun = this.axiStylePDF.COMAddins[i].Object;
                }
            }
            axiStylePDF.OnAddSignature += new _ISPApplicationEvents_OnAddSignatureEventHandler(axiStylePDF_OnAddSignature);
            axiStylePDF.OnDelSignature += new _ISPApplicationEvents_OnDelSignatureEventHandler(axiStylePDF_OnDelSignature);
            HideTools(true);
        }

        private void axiStylePDF_OnDelSignature(object sender, _ISPApplicationEvents_OnDelSignatureEvent e)
        {
        }

        private void axiStylePDF_OnAddSignature(object sender, _ISPApplicationEvents_OnAddSignatureEvent e)
        {
        }
        /// <summary>
        /// 初始化待处理PDF
        /// </summary>
        /// <param name="source"></param>
        /// <param name="win"></param>
        public void Init(SignPdfInfo source, Main win, bool needDownload = true, bool needCount = true)
        {
            this.win = win;
            // win is stored before this check, so a missing id still leaves the main window set
            // but downloads and opens nothing, and FromResult keeps its previous value.
            if (string.IsNullOrEmpty(source.attachId))
            {
                MessageBox.Show("文件标识缺失，无法下载！");
                return;
            }
            SignPdf = source;
            if (needDownload)
            {
                LoggingService.WriteLog("Init()");
                LoggingService.WriteLog("Init"+Config.DownloadUrl);
                bool overWriteBefore = false; 
                // The query string is appended directly, so Config.DownloadUrl has to end in a
                // path separator.
                string downloadURL = Config.DownloadUrl + "attach/download?attachId=" + SignPdf.attachId;
                LoggingService.WriteLog(downloadURL);
                // When savePath is rooted, Path.Combine returns it unchanged, which the folder
                // check below then rejects unless it already lies under DownFolder.
                string filePath = Path.Combine(Config.DownFolder, SignPdf.savePath);
                LoggingService.WriteLog(downloadURL);
                if (!IsInsideFolder(Config.DownFolder, filePath))
                {
                    FromResult = System.Windows.Forms.DialogResult.No;
                    MessageBox.Show("文件保存路径无效！");
                    return;
                }
                // If the download reports failure but a file already exists at filePath, that
                // existing file is opened instead of giving up.
                if (!FileHelper.download(downloadURL, filePath , overWriteBefore))
                {
                    if (!File.Exists(filePath))
                    {
                        FromResult = System.Windows.Forms.DialogResult.No;
                        axiStylePDF.Documents.ActiveDocument?.Close();
                        MessageBox.Show("文件不存在或者下载失败！");
                        return;
                    }
                }
                FromResult = System.Windows.Forms.DialogResult.Yes;
                SignPdf.savePath = filePath;
            }
            // The winner name is used only when dynamicSign equals "true" ignoring case and the
            // name is not empty; otherwise a single space is passed with the same remaining
            // arguments.
            if (string.Equals(source.dynamicSign, "true", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(source.winnerName))
            {

                ((dynamic)m_Sig).addSignTextInfo(source.winnerName, 100, 100, 1, 1, 12, "宋体", 0, 0, 255);

            }

            else
            {
                ((dynamic)m_Sig).addSignTextInfo(" ", 100, 100, 1, 1, 12, "宋体", 0, 0, 255);
            }
            OpenFile(source.savePath);
            if (needCount)
            {
                // This is the baseline seal count that submit and pdfIsChange compare against.
                // When needCount is false, the caller sets originSignCount itself, as the switch
                // to QR signing does.
                originSignCount = GetSignatureCount();
            }
        }
        /// <summary>
        /// 判断路径是否位于指定目录之内
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            // An empty base folder falls back to the current directory. Both paths go through
            // GetFullPath, so ".." segments are resolved before comparing: a base of C:\Down and a
            // path of C:\Down\..\x.pdf becomes C:\x.pdf and fails.
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                // The trailing separator stops sibling folders from matching by prefix: without
                // it, root C:\Down would accept C:\Downloads\a.pdf; with C:\Down\ it does not.
                root += Path.DirectorySeparatorChar;
            }
            // Case-insensitive, and the base folder itself never matches because it lacks the
            // trailing separator.
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// 隐藏或显示系统默认工具栏
        /// </summary>
        /// <param name="val"></param>
        private void HideTools(bool val)
        {
            // Hides the tab bar and every command bar except the two popups named below, whatever
            // val is; val only controls the two EnableTools calls, and ShowMarks is set in both
            // cases.
            axiStylePDF.Options.TabBarVisible = false;
            for (int i = 0; i < axiStylePDF.CommandBars.Count; i++)
            {
                if (axiStylePDF.CommandBars[i].Name != "DzqzPopup" && axiStylePDF.CommandBars[i].Name != "SigPopup")
                {
                    axiStylePDF.CommandBars[i].Visible = false;
                }
            }
            if (val)
            {
                ((dynamic)m_Sig).EnableTools("电子签章", 1);
                ((dynamic)m_Sig).EnableTools("扫码签章", 2);
            }
            ((dynamic)m_Sig).ShowMarks = true;
        }
        #endregion

        private void ucJinGeSignature_Load(object sender, EventArgs e)
        {
            if (SignMode == 0)
            {
                picBtnSaveFile.Enabled = false;
                picbtnBatSign.Visible = false;
                picbtnSign.Visible = false;
                btnSwitchToMCASign.Visible = false;
                picbtnSubmit.Visible = false;
                // Sign is hidden in this mode, so save-as takes its slot to avoid a gap in the
                // header.
                picBtnSaveFile.Location = picbtnSign.Location;
            }
            else
            {
                picbtnOpenFile.Visible = false;
                picBtnSaveFile.Visible = false;
                picbtnBatSign.Visible = false;
                picbtnSign.Visible = false;
                // Open is hidden here, so submit moves into the first slot.
                picbtnSubmit.Location = picbtnOpenFile.Location;
            }
        }
        /// <summary>
        /// 打开待签章文件(外网)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picbtnOpenFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.DefaultExt = ".pdf";
            fileDialog.Filter = "待签文件 (.pdf)|*.pdf";
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                // PdfFile is only set here; Init leaves it unchanged, so the save-as default name
                // and the local branch of the switch button depend on a file chosen through this
                // dialog.
                PdfFile = fileDialog.FileName;
                OpenFile(fileDialog.FileName);
            }
        }

        /// <summary>
        /// 打开文件
        /// </summary>
        /// <param name="file"></param>
        public void OpenFile(string file)
        {
            // Type.Missing fills the optional COM parameters; Update and Refresh redraw the viewer
            // with the new document.
            axiStylePDF.Documents.Open(file, Type.Missing, Type.Missing, Type.Missing);
            axiStylePDF.Update();
            axiStylePDF.Refresh();
            if (SignMode == 0)
            {
                // In mode 0 save-as stays disabled from Load until a document has been opened
                // here.
                picBtnSaveFile.Enabled = true;
            }
        }

        /// <summary>
        /// 签章
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picbtnSign_Click(object sender, EventArgs e)
        {
            SignFile(false);
            //操作完成后保存
            Save();
        }
        /// <summary>
        /// 批量签章
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picbtnBatSign_Click(object sender, EventArgs e)
        {
            SignFile(true);
            //操作完成后保存
            Save();
        }
        /// <summary>
        /// 添加图片型数字签章(签章源于服务器)
        /// </summary>
        /// <param name="IsSignAllPages">是否为全部页面加签: true 全部页面签章/false 当前页签章</param>
        private bool SignFile(bool IsSignAllPages)
        {
            return false;
        }

        /// <summary>
        /// 保存文件到指定地址
        /// </summary>
        /// <param name="targetPath">保存的目标地址</param>
        public bool Save(string targetPath)
        {
            // Any exception, including having no active document, turns into false rather than
            // reaching the caller.
            bool success = false;
            try
            {
                axiStylePDF.Documents.ActiveDocument.Save(targetPath);
                success = true;
            }
            catch
            {
                success = false;
            }
            return success;
        }
        /// <summary>
        /// 直接保存当前文件
        /// </summary>
        public bool Save()
        {
            bool success = false;
            try
            {
                axiStylePDF.Documents.ActiveDocument.Save();
                success = true;
            }
            catch
            {
                success = false;
            }
            return success;
        }

        public bool pdfIsChange()
        {
            // Counts are compared for any difference, so a deleted seal counts as a change too:
            // baseline 2 and current 1 gives true.
            int currCount = ((dynamic)m_Fun).SignatureCount();
            bool result = false;
            if (originSignCount != currCount)
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picbtnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                int currCount = GetSignatureCount();
                // At least one seal and more than the baseline are both required: baseline 1 with
                // current 1 is rejected, current 2 goes on; baseline 0 with current 0 fails the
                // first test.
                if (currCount <= 0 || originSignCount >= currCount)
                {
                    MessageBox.Show("请完成签章后提交文件！");
                    FromResult = System.Windows.Forms.DialogResult.No;
                    return;
                }
                // The document is saved in place first so the file submitted from SignPdf holds
                // the new seals. A failed save submits nothing.
                if (!Save())
                {
                    MessageBox.Show("提交失败！");
                    FromResult = System.Windows.Forms.DialogResult.No;
                    return;
                }
                bool isSaveSuccess = false;
                // In debug configuration the upload is skipped and treated as successful.
                if (Config.IsDebug)
                {
                    isSaveSuccess = true;

                }
                else
                {
                    isSaveSuccess = HttpRequstHelper.SubmitFile(SignPdf);
                }
                // When the upload reports false, no message is shown and FromResult keeps whatever
                // value it had.
                if (isSaveSuccess)
                {
                    FromResult = System.Windows.Forms.DialogResult.Yes;
                    MessageBox.Show("提交成功！");
                    // Closes without saving again, because the document was already saved before
                    // the upload.
                    CloseFile(false);
                }
            }
            catch (Exception ex)
            {
                // An exception is logged and shown, but FromResult is left as it was.
                LoggingService.WriteLog(ex.Message);
                MessageBox.Show("提交失败！");
            }
        }
        /// <summary>
        /// 另存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picBtnSaveFile_Click(object sender, EventArgs e)
        {
            // Save-as only needs one seal in the document; unlike submit, it does not compare
            // against originSignCount.
            if (GetSignatureCount() <= 0)
            {
                MessageBox.Show("请完成签章后保存文件！");
                FromResult = System.Windows.Forms.DialogResult.No;
                return;
            }
            SaveFileDialog dialog = new SaveFileDialog();
            string Filter = "签章文件" + "|" + "*.PDF";
            dialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
            dialog.FileName = Path.GetFileName(PdfFile);
            dialog.Filter = Filter;
            if (dialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(dialog.FileName))
            {
                try
                {
                    if (!Save(dialog.FileName))
                    {
                        MessageBox.Show("保存失败！");
                        return;
                    }
                    MessageBox.Show("保存成功！");
                    // The /select switch opens the folder in Explorer with the saved file
                    // highlighted.
                    System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + dialog.FileName + "\"");
                }
                catch (Exception ex)
                {
                    LoggingService.WriteLog(ex.Message);
                }
            }
        }

        /// <summary>
        /// 关闭文件
        /// </summary>
        /// <param name="save">true保存后关闭/false不保存</param>
        /// <returns></returns>
        public bool CloseFile(bool save = true)
        {
            bool success = false;
            try
            {
                // The result of Save is not checked here, so a failed save still goes on to close
                // the document.
                if(save)
                {
                    Save();
                }
                axiStylePDF.Documents.ActiveDocument.Close();
                // true means only that the close call did not throw.
                success = true;
            }
            catch
            {
                success = false;
            }
            return success;
        }
        /// <summary>
        /// 读取签章数量
        /// </summary>
        /// <returns></returns>
        public int GetSignatureCount()
        {
            // Late-bound call through the function add-in; the result is converted to int on
            // return.
            return ((dynamic)m_Fun).SignatureCount();
        }

        private void ucJinGeSignature_Resize(object sender, EventArgs e)
        {
            // Sizes the viewer from the control's own size minus fixed margins: 800 by 462 gives
            // 797 by 441.
            this.axiStylePDF.Size = new Size(this.Width-3,this.Height-21);
        }
        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            // Closes the document without saving.
            CloseFile(false);
        }

        private void btnSwitchToMCASign_Click(object sender, EventArgs e)
        {
            // Local branch: with no main window from Init, or no login type, the saved local file
            // goes to the QR view through App.mainWin, and nothing happens when PdfFile is empty.
            if (win==null|| !App.mainWin.VM.LoginType.HasValue)
            {
                if (!string.IsNullOrEmpty(PdfFile))
                {
                    CloseFile(true);
                    App.mainWin.wfhost.Visibility = System.Windows.Visibility.Collapsed;
                    App.mainWin.wfhostQRCode.Visibility = System.Windows.Visibility.Visible;
                    App.mainWin.ucSignQRCode.InitLocalSign(PdfFile);
                }
            }
            else
            {
                // Saving before closing means the QR view opens the file with any seals already
                // placed here.
                CloseFile(true);
                win.wfhost.Visibility = System.Windows.Visibility.Collapsed;
                win.wfhostQRCode.Visibility = System.Windows.Visibility.Visible;
                // Both flags are false: the file already downloaded at SignPdf.savePath is
                // reopened, and the baseline is copied on the next line rather than recounted.
                win.ucSignQRCode.Init(SignPdf, win,false,false);
                win.ucSignQRCode.originSignCount = originSignCount;
                // When the QR view reports No, the main grid is shown and both hosted views are
                // collapsed.
                if (win.ucSignQRCode.FromResult == System.Windows.Forms.DialogResult.No)
                {
                    win.wfhost.Visibility = System.Windows.Visibility.Collapsed;
                    win.grid.Visibility = System.Windows.Visibility.Visible;
                    win.wfhostQRCode.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container that owns the image lists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a two-by-two table with a 46-pixel header row and a 246-pixel right
        /// column for the switch and close buttons; the viewer panel spans both columns in the
        /// second row, and the viewer state is restored from the resource keyed by its name.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucJinGeSignature));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelHeaderRight = new System.Windows.Forms.Panel();
            this.btnSwitchToMCASign = new System.Windows.Forms.Button();
            this.picBtnClose = new GSignatureApplication.Controls.PicButton();
            this.imageListClose = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelHeaderLeft = new System.Windows.Forms.Panel();
            this.picBtnSaveFile = new GSignatureApplication.Controls.PicButton();
            this.imageListSave = new System.Windows.Forms.ImageList(this.components);
            this.picbtnOpenFile = new GSignatureApplication.Controls.PicButton();
            this.imageListOpen = new System.Windows.Forms.ImageList(this.components);
            this.picbtnSign = new GSignatureApplication.Controls.PicButton();
            this.imageListSign = new System.Windows.Forms.ImageList(this.components);
            this.picbtnBatSign = new GSignatureApplication.Controls.PicButton();
            this.imageListBatSign = new System.Windows.Forms.ImageList(this.components);
            this.picbtnSubmit = new GSignatureApplication.Controls.PicButton();
            this.imageListSubmit = new System.Windows.Forms.ImageList(this.components);
            this.axiStylePDF = new AxiStylePDF.AxSPApplication();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelHeaderRight.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelHeaderLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axiStylePDF)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 246F));
            this.tableLayoutPanel1.Controls.Add(this.panelHeaderRight, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panelHeaderLeft, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(800, 462);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panelHeaderRight
            // 
            this.panelHeaderRight.Controls.Add(this.btnSwitchToMCASign);
            this.panelHeaderRight.Controls.Add(this.picBtnClose);
            this.panelHeaderRight.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeaderRight.Location = new System.Drawing.Point(557, 3);
            this.panelHeaderRight.Name = "panelHeaderRight";
            this.panelHeaderRight.Size = new System.Drawing.Size(240, 40);
            this.panelHeaderRight.TabIndex = 3;
            // 
            // btnSwitchToMCASign
            // 
            this.btnSwitchToMCASign.BackColor = System.Drawing.Color.CornflowerBlue;
            this.btnSwitchToMCASign.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSwitchToMCASign.ForeColor = System.Drawing.Color.White;
            this.btnSwitchToMCASign.Location = new System.Drawing.Point(140, 10);
            this.btnSwitchToMCASign.Margin = new System.Windows.Forms.Padding(0);
            this.btnSwitchToMCASign.Name = "btnSwitchToMCASign";
            this.btnSwitchToMCASign.Size = new System.Drawing.Size(75, 23);
            this.btnSwitchToMCASign.TabIndex = 7;
            this.btnSwitchToMCASign.Text = "移动CA签章";
            this.btnSwitchToMCASign.UseVisualStyleBackColor = false;
            this.btnSwitchToMCASign.Click += new System.EventHandler(this.btnSwitchToMCASign_Click);
            // 
            // picBtnClose
            // 
            this.picBtnClose.BackColor = System.Drawing.Color.Transparent;
            this.picBtnClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picBtnClose.BackgroundImage")));
            this.picBtnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picBtnClose.ForeColor = System.Drawing.SystemColors.Window;
            this.picBtnClose.ImageList = this.imageListClose;
            this.picBtnClose.ImeMode = System.Windows.Forms.ImeMode.On;
            this.picBtnClose.Location = new System.Drawing.Point(33, 7);
            this.picBtnClose.Margin = new System.Windows.Forms.Padding(4);
            this.picBtnClose.Name = "picBtnClose";
            this.picBtnClose.Size = new System.Drawing.Size(97, 27);
            this.picBtnClose.TabIndex = 4;
            // 
            // imageListClose
            // 
            this.imageListClose.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListClose.ImageStream")));
            this.imageListClose.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListClose.Images.SetKeyName(0, "forbidden.png");
            this.imageListClose.Images.SetKeyName(1, "hover.png");
            this.imageListClose.Images.SetKeyName(2, "click.png");
            this.imageListClose.Images.SetKeyName(3, "default.png");
            // 
            // panel2
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel2, 2);
            this.panel2.Controls.Add(this.axiStylePDF);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 49);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(794, 410);
            this.panel2.TabIndex = 2;
            // 
            // panelHeaderLeft
            // 
            this.panelHeaderLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelHeaderLeft.Controls.Add(this.picBtnSaveFile);
            this.panelHeaderLeft.Controls.Add(this.picbtnOpenFile);
            this.panelHeaderLeft.Controls.Add(this.picbtnSign);
            this.panelHeaderLeft.Controls.Add(this.picbtnBatSign);
            this.panelHeaderLeft.Controls.Add(this.picbtnSubmit);
            this.panelHeaderLeft.Location = new System.Drawing.Point(3, 3);
            this.panelHeaderLeft.Name = "panelHeaderLeft";
            this.panelHeaderLeft.Size = new System.Drawing.Size(548, 40);
            this.panelHeaderLeft.TabIndex = 1;
            // 
            // picBtnSaveFile
            // 
            this.picBtnSaveFile.BackColor = System.Drawing.Color.Transparent;
            this.picBtnSaveFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picBtnSaveFile.BackgroundImage")));
            this.picBtnSaveFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picBtnSaveFile.ForeColor = System.Drawing.SystemColors.Window;
            this.picBtnSaveFile.ImageList = this.imageListSave;
            this.picBtnSaveFile.ImeMode = System.Windows.Forms.ImeMode.On;
            this.picBtnSaveFile.Location = new System.Drawing.Point(444, 8);
            this.picBtnSaveFile.Margin = new System.Windows.Forms.Padding(4);
            this.picBtnSaveFile.Name = "picBtnSaveFile";
            this.picBtnSaveFile.Size = new System.Drawing.Size(97, 27);
            this.picBtnSaveFile.TabIndex = 5;
            this.picBtnSaveFile.Click += new System.EventHandler(this.picBtnSaveFile_Click);
            // 
            // imageListSave
            // 
            this.imageListSave.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSave.ImageStream")));
            this.imageListSave.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSave.Images.SetKeyName(0, "default.png");
            this.imageListSave.Images.SetKeyName(1, "hover.png");
            this.imageListSave.Images.SetKeyName(2, "click.png");
            this.imageListSave.Images.SetKeyName(3, "forbidden.png");
            // 
            // picbtnOpenFile
            // 
            this.picbtnOpenFile.BackColor = System.Drawing.Color.Transparent;
            this.picbtnOpenFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picbtnOpenFile.BackgroundImage")));
            this.picbtnOpenFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picbtnOpenFile.ForeColor = System.Drawing.SystemColors.Window;
            this.picbtnOpenFile.ImageList = this.imageListOpen;
            this.picbtnOpenFile.ImeMode = System.Windows.Forms.ImeMode.On;
            this.picbtnOpenFile.Location = new System.Drawing.Point(10, 8);
            this.picbtnOpenFile.Margin = new System.Windows.Forms.Padding(5);
            this.picbtnOpenFile.Name = "picbtnOpenFile";
            this.picbtnOpenFile.Size = new System.Drawing.Size(97, 27);
            this.picbtnOpenFile.TabIndex = 1;
            this.picbtnOpenFile.Click += new System.EventHandler(this.picbtnOpenFile_Click);
            // 
            // imageListOpen
            // 
            this.imageListOpen.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListOpen.ImageStream")));
            this.imageListOpen.TransparentColor = System.Drawing.Color.WhiteSmoke;
            this.imageListOpen.Images.SetKeyName(0, "default.png");
            this.imageListOpen.Images.SetKeyName(1, "hover.png");
            this.imageListOpen.Images.SetKeyName(2, "click.png");
            this.imageListOpen.Images.SetKeyName(3, "forbidden.png");
            // 
            // picbtnSign
            // 
            this.picbtnSign.BackColor = System.Drawing.Color.Transparent;
            this.picbtnSign.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picbtnSign.BackgroundImage")));
            this.picbtnSign.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picbtnSign.ForeColor = System.Drawing.SystemColors.Window;
            this.picbtnSign.ImageList = this.imageListSign;
            this.picbtnSign.ImeMode = System.Windows.Forms.ImeMode.On;
            this.picbtnSign.Location = new System.Drawing.Point(117, 8);
            this.picbtnSign.Margin = new System.Windows.Forms.Padding(5);
            this.picbtnSign.Name = "picbtnSign";
            this.picbtnSign.Size = new System.Drawing.Size(97, 27);
            this.picbtnSign.TabIndex = 2;
            this.picbtnSign.Click += new System.EventHandler(this.picbtnSign_Click);
            // 
            // imageListSign
            // 
            this.imageListSign.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSign.ImageStream")));
            this.imageListSign.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSign.Images.SetKeyName(0, "default.png");
            this.imageListSign.Images.SetKeyName(1, "hover.png");
            this.imageListSign.Images.SetKeyName(2, "click.png");
            this.imageListSign.Images.SetKeyName(3, "forbidden.png");
            // 
            // picbtnBatSign
            // 
            this.picbtnBatSign.BackColor = System.Drawing.Color.Transparent;
            this.picbtnBatSign.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picbtnBatSign.BackgroundImage")));
            this.picbtnBatSign.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picbtnBatSign.ForeColor = System.Drawing.SystemColors.Window;
            this.picbtnBatSign.ImageList = this.imageListBatSign;
            this.picbtnBatSign.ImeMode = System.Windows.Forms.ImeMode.On;
            this.picbtnBatSign.Location = new System.Drawing.Point(226, 8);
            this.picbtnBatSign.Margin = new System.Windows.Forms.Padding(4);
            this.picbtnBatSign.Name = "picbtnBatSign";
            this.picbtnBatSign.Size = new System.Drawing.Size(97, 27);
            this.picbtnBatSign.TabIndex = 3;
            this.picbtnBatSign.Click += new System.EventHandler(this.picbtnBatSign_Click);
            // 
            // imageListBatSign
            // 
            this.imageListBatSign.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBatSign.ImageStream")));
            this.imageListBatSign.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListBatSign.Images.SetKeyName(0, "default.png");
            this.imageListBatSign.Images.SetKeyName(1, "hover.png");
            this.imageListBatSign.Images.SetKeyName(2, "click.png");
            this.imageListBatSign.Images.SetKeyName(3, "forbidden.png");
            // 
            // picbtnSubmit
            // 
            this.picbtnSubmit.BackColor = System.Drawing.Color.Transparent;
            this.picbtnSubmit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picbtnSubmit.BackgroundImage")));
            this.picbtnSubmit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picbtnSubmit.ForeColor = System.Drawing.SystemColors.Window;
            this.picbtnSubmit.ImageList = this.imageListSubmit;
            this.picbtnSubmit.ImeMode = System.Windows.Forms.ImeMode.On;
            this.picbtnSubmit.Location = new System.Drawing.Point(335, 8);
            this.picbtnSubmit.Margin = new System.Windows.Forms.Padding(4);
            this.picbtnSubmit.Name = "picbtnSubmit";
            this.picbtnSubmit.Size = new System.Drawing.Size(97, 27);
            this.picbtnSubmit.TabIndex = 4;
            this.picbtnSubmit.Click += new System.EventHandler(this.picbtnSubmit_Click);
            // 
            // imageListSubmit
            // 
            this.imageListSubmit.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSubmit.ImageStream")));
            this.imageListSubmit.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSubmit.Images.SetKeyName(0, "default.png");
            this.imageListSubmit.Images.SetKeyName(1, "hover.png");
            this.imageListSubmit.Images.SetKeyName(2, "click.png");
            this.imageListSubmit.Images.SetKeyName(3, "forbidden.png");
            // 
            // axiStylePDF
            // 
            this.axiStylePDF.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axiStylePDF.Enabled = true;
            this.axiStylePDF.Location = new System.Drawing.Point(0, 0);
            this.axiStylePDF.Name = "axSPApplication1";
            this.axiStylePDF.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axSPApplication1.OcxState")));
            this.axiStylePDF.Size = new System.Drawing.Size(794, 410);
            this.axiStylePDF.TabIndex = 0;
            // 
            // ucJinGeSignature
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ucJinGeSignature";
            this.Size = new System.Drawing.Size(800, 462);
            this.Load += new System.EventHandler(this.ucJinGeSignature_Load);
            this.Resize += new System.EventHandler(this.ucJinGeSignature_Resize);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panelHeaderRight.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panelHeaderLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axiStylePDF)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

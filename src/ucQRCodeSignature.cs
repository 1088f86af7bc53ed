/*
 * Hosts an ActiveX PDF viewer in a WinForms user control, where a PDF can be opened, signed with
 * an external QR-code signing program, checked for new signatures and submitted. Init downloads
 * the attachment into the download folder, opens it and stores the add-in's signature count as a
 * baseline. pdfIsChange and picBtnSub_Click compare the current count with that baseline.
 * FromResult is a shared outcome flag that callers read after a download or a submit. The QR path
 * saves and closes the open document, runs an external executable with an XML parameter file
 * written next to the PDF, waits for it to exit, then reopens the file.
 */
using AxiStylePDF;
using GSignatureApplication.Controls;
using GSignatureApplication.Entity;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using iStylePDF;
using GSignatureApplication.Util;
using Newtonsoft.Json;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Xml;
using System.Text;
namespace GSignatureApplication
{
    public partial class ucQRCodeSignature : UserControl
    {
        /// <summary>
        /// Set only by Init; it stays null when the control is shown without Init, and
        /// btnSwitchToCASign_Click uses that to choose between its two paths.
        /// </summary>
        private Main win;
        private SignPdfInfo signPdf;

        public SignPdfInfo SignPdf
        {
           get { return signPdf; }
           set { signPdf = value; }
        }

        //写入服务的时候
        public string PdfFile{ get; set; }


        public int SignMode;//当前签署模式
        /// <summary>
        /// Dynamic handles to the viewer's COM add-ins, matched by ProgId in InitSignature; if an
        /// add-in is not found its handle stays null, and a call through it then fails at runtime.
        /// </summary>
        public dynamic m_Hand;
        public dynamic m_Sig;
        public dynamic m_Fun;

         /// <summary>
         /// Baseline taken right after Init opens the file; a submit is accepted only when the
         /// current count is above it.
         /// </summary>
         public int originSignCount ;//原始文件的签章数量

        /// <summary>
        /// Starts as Yes; set to No on a failed download, an unsigned submit or a submit exception,
        /// and back to Yes on a successful download or submit.
        /// </summary>
        internal System.Windows.Forms.DialogResult FromResult = System.Windows.Forms.DialogResult.Yes;


        /// <summary>
        /// Win32 call used to bring the launched signing program's window to the front.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern Int32 SetForegroundWindow(IntPtr hWnd);

        public ucQRCodeSignature()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because InitSignature reads the add-ins from the
            // viewer created there.
            InitSignature();
        }
        /// <summary>
        /// 初始化签章组件
        /// </summary>
        private void InitSignature()
        {
            // i holds the add-in count once and j walks indices 0 to i-1; if two add-ins share a
            // ProgId, the later one wins.
            for (int i = axiStylePDF.COMAddins.Count, j = 0; j < i; j++)
            {
                if (axiStylePDF.COMAddins[j].ProgId == "KingGrid.iWebPDF2015")
                {
                    m_Sig = axiStylePDF.COMAddins[j].Object;
                }
                else if (axiStylePDF.COMAddins[j].ProgId == "KingGrid.Handwritting")
                {
                    m_Hand = axiStylePDF.COMAddins[j].Object;
                }
                else if (axiStylePDF.COMAddins[j].ProgId == "KingGrid.iWebPDFFun")
                {
                    m_Fun = axiStylePDF.COMAddins[j].Object;
                }
            }

            // HideTools sets a property on m_Sig, so the signature add-in must have been found by
            // the loop above.
            HideTools(true);
        }
        /// <summary>
        /// 隐藏工具栏
        /// </summary>
        private void HideTools(bool val)
        {
            // Hides the tab bar and every command bar except the two popup bars, so only those two
            // stay visible, then turns on signature marks.
            axiStylePDF.Options.TabBarVisible = false;
            for (int i = 0; i < axiStylePDF.CommandBars.Count; i++)
            {
                if (axiStylePDF.CommandBars[i].Name != "DzqzPopup" && axiStylePDF.CommandBars[i].Name != "SigPopup")
                {
                    axiStylePDF.CommandBars[i].Visible = false;
                }
            }
            m_Sig.ShowMarks = true;
        }

        //公共的 加载PDF文件
        public void OpenFile(string file)
        {
            // Update and Refresh make the viewer redraw with the newly opened document.
            axiStylePDF.Documents.Open(file);
            axiStylePDF.Update();
            axiStylePDF.Refresh();
        }



        /// <summary>
        /// With needDownload false, SignPdf.savePath must already be a usable local path, since it
        /// is opened directly. With needCount false the caller sets originSignCount itself, as
        /// btnSwitchToCASign_Click does.
        /// </summary>
        public void Init(SignPdfInfo source, Main win, bool needDownload = true, bool needCount = true)
        {
            LoggingService.WriteLog("ucQRCodeSignature init-1"); 

            this.win = win;
            this.SignPdf = source;

            //1.从远程下载文件
            if (needDownload)
            {
                DownloadFile();  
                LoggingService.WriteLog("ucQRCodeSignature init-2 downloadfile");
                // No file was had, so there is nothing to open.
                if (FromResult == System.Windows.Forms.DialogResult.No)
                {
                    // Returns before opening anything, so originSignCount keeps whatever value it
                    // had before.
                    return;
                }
            }

            //2.加载PDF文件
            OpenFile(SignPdf.savePath);


            if (needCount)
            {
                originSignCount = m_Fun.SignatureCount();//记录原始文件的签署数
            }
        }

        /// <summary>
        /// 临时的 初始化扫码签章 
        /// </summary>
        /// <param name="filePath"></param>
        public void InitLocalSign(string filePath)
        {
            // PdfFile takes priority over SignPdf.savePath in QR signing and in the switch to CA
            // signing.
            this.PdfFile= filePath;//记录待处理的文件
            OpenFile(filePath);
        }

        /// <summary>
        /// 从服务端上下载文件
        /// </summary>
        /// <returns></returns>
        private void DownloadFile()
        {
            bool overWriteBefore = false;

            string url = Config.DownloadUrl + "attach/download?attachId=" + SignPdf.attachId;
            LoggingService.WriteLog(url);
            // Path.Combine returns savePath unchanged when savePath is already rooted, so a path
            // made absolute by an earlier call is not nested again.
            string savePath = Path.Combine(Config.DownFolder, SignPdf.savePath);
            LoggingService.WriteLog(url);
            // A failed download is still treated as a success when a file already exists at
            // savePath, so that existing copy is opened.
            if (!FileHelper.download(url, savePath, overWriteBefore))
            {
                if (!File.Exists(savePath))
                {
                    FromResult = System.Windows.Forms.DialogResult.No;
                    System.Windows.Forms.MessageBox.Show("文件不存在或者下载失败！");
                    return;
                }
            }

            FromResult = System.Windows.Forms.DialogResult.Yes;
            // From here on savePath is the full local path that OpenFile and the signing code use.
            SignPdf.savePath = savePath;
        }

        private void ucQRCodeSignature_Load(object sender, EventArgs e)
        {
            // Without a login type, close, submit and save are hidden and the open button takes
            // submit's place; with one, only submit and close remain.
            if (! App.mainWin.VM.LoginType.HasValue)
            {
                this.picBtnClose.Visible = false;
                this.picBtnSub.Visible = false;
                this.picBtnSaveFile.Visible = false;
                this.picbtnOpenFile.Location = this.picBtnSub.Location;
            }
            else
            {
                this.picBtnSaveFile.Visible = false;
                this.picbtnOpenFile.Visible = false;
            }
        }

        /// <summary>
        /// The chosen file is opened without closing the current document, and PdfFile then
        /// overrides SignPdf.savePath.
        /// </summary>
        private void picbtnOpenFile_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.DefaultExt = ".pdf";
            fileDialog.Filter = "待签文件 (.pdf)|*.pdf";

            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                PdfFile = fileDialog.FileName;
                OpenFile(PdfFile);
            }
        }

        private void picBtnClose_Click(object sender, EventArgs e)
        {
        }
        private void btnSwitchToCASign_Click(object sender, EventArgs e)
        {
            //win==null   是从 tabControl.SelectionChanged 中进入的时候 win==null
            //有一种情况是 win存在的  待处理的文件  直接点击“实体CA签章” 按钮   直接切换至实体CA签章，不作弹窗提示

            if (win == null || App.mainWin.VM.LoginType  == null)
            {
                //待处理的文件  直接点击“实体CA签章” 按钮   直接切换至实体CA签章，不作弹窗提示
                this.CloseFile(true);                
                // Fallback path: the current document is saved and closed, the hosts are swapped,
                // and the CA control opens PdfFile only when one was set.
                App.mainWin.wfhostQRCode.Visibility = System.Windows.Visibility.Collapsed;
                App.mainWin.wfhost.Visibility = System.Windows.Visibility.Visible;
                if (!string.IsNullOrEmpty(PdfFile))
                {
                    App.mainWin.ucSign.OpenFile(PdfFile);
                }
                
                return;
            }


            this.CloseFile(true);
            win.wfhostQRCode.Visibility = System.Windows.Visibility.Collapsed;
            win.wfhost.Visibility = System.Windows.Visibility.Visible;


            // Copied before Init, because Init with needCount false does not recount.
            win.ucSign.originSignCount = originSignCount;
            win.ucSign.Init(SignPdf, win,false,false);
            // If the CA control reports No, both signing hosts are hidden and the grid is shown
            // instead.
            if (win.ucSign.FromResult == DialogResult.No)
            {
                win.wfhost.Visibility = System.Windows.Visibility.Collapsed;
                win.grid.Visibility = System.Windows.Visibility.Visible;
                win.wfhostQRCode.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void SavePDFErrLog(int code)
        {
            // Code 0 means no error; 1 is logged as a missing save path, and any other non-zero
            // code as a component save failure.
            if (code == 0)
            {
                return;
            }

            string reason = code == 1 ? "保存路径不存在" : "签章组件保存失败";
            string msg = string.Format("【移动CA提交失败】保存文件失败 {0}  SavePath:{1} AttachId:{2}", reason, SignPdf.savePath, this.SignPdf.attachId);
            LoggingService.WriteLog(msg);
        }

        private void picBtnSaveFile_Click(object sender, EventArgs e)
        {

        }

        //判断pdf 是否有变化 有变化则代表 用户已经签署了
        public bool pdfIsChange()
        {
            //获取签章组件中的 签名数量
            int currentSignCount = m_Fun.SignatureCount();

            bool isPdfChanged = false;
            // Any difference counts as a change, including a count lower than the baseline.
            if (originSignCount != currentSignCount)
            {
                isPdfChanged = true;
            }
            return isPdfChanged;
        }

        private void picBtnSub_Click(object sender, EventArgs e)
        {
            LoggingService.WriteLog("移动CA-提交文件");

            try
            {

                // Example: with a baseline of 1, a current count of 1 is rejected and a count of 2
                // is submitted; a count of 0 is always rejected.
                int lastSignCount = m_Fun.SignatureCount();

                //判断是否已经签署了
                if (lastSignCount <= 0 || this.originSignCount >= lastSignCount)
                {
                    MessageBox.Show("请您签章后再提交");
                    FromResult = System.Windows.Forms.DialogResult.No;
                    return;
                }

                //提交至servoce 端
                bool isSuccess = false;

                // In debug mode the upload is skipped and treated as successful.
                if (Config.IsDebug)
                {
                    isSuccess = true;
                }
                else
                {
                    isSuccess = HttpRequstHelper.SubmitFile(SignPdf);
                }

                // When SubmitFile returns false there is no message and FromResult keeps its
                // previous value.
                if (isSuccess)
                {
                    FromResult = System.Windows.Forms.DialogResult.Yes;
                    MessageBox.Show("提交成功！");
                }
            }
            catch (Exception ex)
            {
                FromResult = System.Windows.Forms.DialogResult.No;
                MessageBox.Show("提交失败！CODE-1001");
                LoggingService.WriteLog(string.Format("移动CA提交文件失败 Msg:{0} \r\n StackTrace:{1}", ex.Message, ex.StackTrace));
            }
        }

        private void ucQRCodeSignature_Resize(object sender, EventArgs e)
        {
            this.axiStylePDF.Size = new System.Drawing.Size(this.Width - 3, this.Height - 21);
        }

        /// <summary>
        /// 呼起中招互通 扫码签章
        /// </summary>
        private void btnQRCodeSign_Click(object sender, EventArgs e)
        {
            //关闭文件
            this.CloseFile(true);

            //启动签章应用程序
            try
            {
                // Blocks the UI thread until the external program exits, because
                // RunZZXSignatureApp waits for it.
                RunZZXSignatureApp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }


            // Uses the same file choice as setZZXParam, so the document reopened here is the
            // signing program's output target.
            string filePath = string.Empty;
            if (!string.IsNullOrEmpty(this.PdfFile))
            {
                filePath = this.PdfFile;
            }
            else
            {
                filePath = this.SignPdf.savePath;

            }

            //只需要打开pdf文件就好了 不需要其他的操作
            axiStylePDF.Documents.Open(filePath);
            axiStylePDF.Update();
            axiStylePDF.Refresh();
        }

        /// <summary>
        /// 保存文件数据
        /// </summary>
        /// <returns>是否保存成功</returns>
        public bool Save()
        {
            // Exceptions, for example when there is no active document, are swallowed and reported
            // as false.
            bool success = false;
            try
            {
                //保存pdf文件数据
                axiStylePDF.Documents.ActiveDocument.Save();
                success = true;
            }
            catch (Exception) { success = false; }
            return success;
        }


        public bool CloseFile(bool save = true)
        {
            bool success = false;
            try
            {
                // The result of Save is ignored; the document is closed even if saving failed.
                if (save)  this.Save();
                //关闭pdf文档
                axiStylePDF.Documents.ActiveDocument.Close();
                success = true;
            }
            catch (Exception) { success = false; }
            return success;
        }


        ///扫码签章程序
        private void RunZZXSignatureApp()
        {            
            //app文件的绝对路径
            string appPath = new FileInfo(Assembly.GetExecutingAssembly().Location).Directory + @"\ZZXApp.exe";

            // The executable is looked for in the directory of the running assembly.
            if (File.Exists(appPath))
            {
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                try
                {
                     process.StartInfo.FileName = appPath;
                     // The XML parameter file's path is wrapped in quotes so that spaces in it
                     // survive as one argument.
                     process.StartInfo.Arguments = "\"" + setZZXParam() + "\"";
                     process.Start();

                     SetForegroundWindow(process.MainWindowHandle);//调用win api函数进行置顶窗体 

                     // The process is waited on so the caller reopens the PDF only after signing
                     // has finished.
                     process.WaitForExit();
                     process.Close();
                }
                catch (Exception ex)
                {
                    // Start or wait failures are rethrown with a prefixed message, which
                    // btnQRCodeSign_Click shows.
                    throw new Exception("运行中招互通扫码签章程序异常："  + ex.Message);
                }
            }
            else
            {
                // Throws when the app is absent; the caller shows the message and reopens the file.
                throw new Exception("请安装中招互通扫码签章驱动程序");
            }
        }

        /// <summary>
        /// 中招互通参数
        /// </summary>
        /// <returns></returns>
        private string setZZXParam()
        {
            // Same priority as elsewhere: PdfFile if set, otherwise SignPdf.savePath.
            string filePath = string.Empty;
            if (!string.IsNullOrEmpty(this.PdfFile))
            {
                filePath = this.PdfFile;
            }
            else
            {
                filePath = this.SignPdf.savePath;

            }

            ////保存xml参数配置的路径
            string zzxConfigPath = Path.GetDirectoryName(filePath) + @"\" + Guid.NewGuid().ToString() + ".xml";
            //临时的副本文件        暂存的签章文件不能是加密的             
            string tempFilePath = Path.GetDirectoryName(filePath) + @"\" + Path.GetFileNameWithoutExtension(filePath) + @"temp.pdf";
            // Example: for C:\d\a.pdf the copy is C:\d\atemp.pdf, and the XML file gets a new GUID
            // name in C:\d.
            FileHelper.FileCopy(filePath, tempFilePath, 5); //先给5次机会拷贝  


            //创建XML配置文件
            XmlTextWriter writer = new XmlTextWriter(zzxConfigPath, Encoding.UTF8);
            // Writes one signfile element whose attributes name the temp copy as input and the
            // original directory and file name as output, plus connection values from Config.
            writer.WriteStartDocument();

            //<signfile>
            writer.WriteStartElement("signfile");
            writer.WriteAttributeString("awaitingSignatureFilePath", tempFilePath);//未签名文件绝对路径
            writer.WriteAttributeString("awaitingSignatureFileName", Path.GetFileNameWithoutExtension(filePath) + "temp.pdf");//未签名文件名称   file.pdf
            writer.WriteAttributeString("signatureFileSavePath", Path.GetDirectoryName(filePath));//签名后文件保存路径
            writer.WriteAttributeString("signatureFileName", Path.GetFileName(filePath));//签名后文件名称
            writer.WriteAttributeString("tradingSystemCode", Config.TradingSystemCode);//商户系统编码
            writer.WriteAttributeString("serviceUrl", Config.ServiceSignUrl);//签名服务访问URL地址
            writer.WriteAttributeString("clientId", Config.ClientId);//客户端环境ID
            writer.WriteAttributeString("clientSecret", Config.ClientSecret);//客户端使用的私钥
            writer.WriteAttributeString("signatureSecret", Config.SignatureSecret);//签名使用的私钥

            // The callback URL is left empty and actionType is fixed at "0".
            writer.WriteAttributeString("callbackRequestUrl", "");//签名结束回调接口
            writer.WriteAttributeString("actionType", "0");
            writer.WriteEndElement();
            writer.Close();
            // The XML and temp files are not deleted here, so each QR signing run leaves a new XML
            // file beside the PDF.
            return zzxConfigPath;
        }
    }
}

/*
 * Builds the main window from a GSApplicationContext and switches its panels between the sign file
 * list, the user panel and the hosted signing controls. In SignMode 0 only a signing host is
 * shown. In SignMode 1 the window loads the user view, refreshes its browser every three minutes
 * and, for CA and QRCode logins, runs the file search at once. A QRCodeRegister login first shows
 * a registration page and polls a server every three seconds. When that server reports the user as
 * registered, two logins run in order, the timer stops, the panels are restored and the search
 * runs. Most UI actions go through MainViewModel commands guarded by CanExecute.
 */
using GSignatureApplication.Common.Enums;
using GSignatureApplication.Entity;
using GSignatureApplication.VM;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Web;
using System.Web.UI;
using System.Windows;
using System.Windows.Input;

namespace GSignatureApplication
{
    /// <summary>
    /// Interaction logic for Main.xaml
    /// </summary>
    public partial class Main : Window
    {
        /// <summary>
        /// Copied from the context and compared against LoginTypeEnum values in the constructor,
        /// SetVisibility and ExeOpenFile.
        /// </summary>
        private LoginTypeEnum? _loginType = null;

        /// <summary>
        /// 刷新页面和timer
        /// </summary>
        private System.Windows.Threading.DispatcherTimer timer;

        /// <summary>
        /// 当状态为“等待服务器扫码”时，轮询调用多行业库接口，查询用户是否已在JSGC平台注册过
        /// </summary>
        private System.Timers.Timer timerGetUserRegisteStateFromJSGC;


        /// <summary>
        /// viewmodel
        /// </summary>
        public MainViewModel VM { get; set; }

        /// <summary>
        /// Sent unchanged as the POST body of each polling request and passed to
        /// HttpRequstHelper.ToMCALogin once polling succeeds.
        /// </summary>
        private string companyDataFromQRCode;

        /// <summary>
        /// The context values are read into fields first, but the named controls (ucSign,
        /// txt_UserName and so on) can only be used after InitializeComponent has created them.
        /// </summary>
        public Main(GSignatureApplication.Entity.GSApplicationContext context)
        {
            companyDataFromQRCode = context.CompanyDataFromQRCode;
            var signMode = context.Flag;
            _loginType = context.LoginTypeEnum;
            InitializeComponent();
            VM = new MainViewModel(signMode, context.LoginTypeEnum);
            ucSign.SignMode = signMode;
            ucSignQRCode.SignMode = signMode;
            this.txt_UserName.Text = "企业名称：" + context.Username;
            this.txt_UserName.ToolTip = context.Username;
            this.DataContext = VM;
            //切换到点击签章列表
            this.radioBtnSign.Click += (s, o) =>
            {
                this.SetVisibility();
            };
            //设置用户信息
            this.radioBtnUserMgr.Click += (s, o) =>
            {
                this.SetVisibility(false);
            };
            // If the PDF has uncommitted changes the user must confirm; cancelling returns and
            // leaves both the file and the panel unchanged. An unchanged file is not closed here,
            // only hidden by SetVisibility.
            this.ucSign.picBtnClose.Click += (s, o) =>
            {
                if (this.ucSign.pdfIsChange())
                {
                    frmMsgBox fmb1 = new frmMsgBox("签章文件未进行提交，确定关闭文件");
                    var rv = fmb1.ShowDialog();
                    if (rv == true)
                    {
                        this.ucSign.CloseFile(false);
                    }
                    else
                    {
                        return;
                    }
                }
                this.SetVisibility();
            };
            this.ucSign.picbtnSubmit.Click += (s, o) =>
            {
                // Acts only when the control reports DialogResult.Yes; the list is then shown and
                // searched again so the submitted file's new state appears.
                if (this.ucSign.FromResult == System.Windows.Forms.DialogResult.Yes)
                {
                    this.SetVisibility();
                    LoggingService.WriteLog("实体锁 获取文件列表-提交按钮");
                    this.ExeSearch();
                }
            };
            this.ucSignQRCode.picBtnSub.Click += (s, o) =>
            {
                if (this.ucSignQRCode.FromResult == System.Windows.Forms.DialogResult.Yes)
                {
                    this.ucSignQRCode.CloseFile(false);
                    this.SetVisibility();
                    LoggingService.WriteLog("移动CA 获取文件列表-关闭文件按钮");
                    this.ExeSearch();
                }
            };
            // Unlike the ucSign close handler, once past the confirmation this always closes the
            // file with true and then searches the list again.
            this.ucSignQRCode.picBtnClose.Click += (s, o) =>
            {
                if (ucSignQRCode.pdfIsChange())
                {
                    frmMsgBox fmb1 = new frmMsgBox("签章文件未进行提交，确定关闭文件");
                    var rv = fmb1.ShowDialog();
                    if (rv == false)
                    {
                        return;
                    }
                }
                this.ucSignQRCode.CloseFile(true);
                this.SetVisibility();
                LoggingService.WriteLog("移动CA 获取文件列表-关闭文件按钮");
                this.ExeSearch();
            };
            // A registration login starts with every signing and user panel collapsed and only
            // borderUser2 visible; frmMain_Loaded later starts the polling that reverses this.
            if (_loginType == LoginTypeEnum.QRCodeRegister)
            {
                this.grid.Visibility = Visibility.Collapsed;
                this.wfhost.Visibility = Visibility.Collapsed;
                this.wfhostQRCode.Visibility = Visibility.Collapsed;
                this.borderUser.Visibility = Visibility.Collapsed;
                this.borderUser2.Visibility = Visibility.Visible;

                // With camelCase names a property such as CompanyName is written as companyName in
                // the JSON.
                JsonSerializerSettings jSetting = new JsonSerializerSettings() { ContractResolver = new CamelCasePropertyNamesContractResolver() };
                string url = JsonConvert.SerializeObject(context.UserRegisteParameterModel, jSetting);
                // The JSON is turned into UTF-8 bytes, then Base64, then URL-encoded, because
                // Base64 can contain '+', '/' and '=' that would break a query string; for example
                // '+' becomes '%2b'.
                string base64Url = HttpUtility.UrlEncode(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(url)));
                // The four parts are joined with no separator, so the Config values must supply
                // any '/', '?' or '=' themselves.
                string calUrl = Config.URLJSGC + Config.UrlPathRegister + Config.UrlParameterOfRegister + base64Url;

                webBrowser2.Navigate(calUrl);
            }
        }
        private void frmMain_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.VM.SignMode == 1)
            {
                // CA and QRCode logins can search at once; a QRCodeRegister login searches only
                // after polling has completed both logins.
                if (VM.LoginType == LoginTypeEnum.CA || VM.LoginType == LoginTypeEnum.QRCode)
                {
                    this.ExeSearch();
                }

                if (VM.LoginType == LoginTypeEnum.QRCodeRegister)
                {
                    // System.Timers.Timer fires on a thread-pool thread and, with the default
                    // AutoReset, repeats every 3000 ms until Stop is called.
                    this.timerGetUserRegisteStateFromJSGC = new System.Timers.Timer(3000);
                    this.timerGetUserRegisteStateFromJSGC.Elapsed += new ElapsedEventHandler(this.timerGetUserRegisteStateFromJSGCElapsed);
                    LoggingService.WriteLog("【轮询多行业库】 start ");
                    this.timerGetUserRegisteStateFromJSGC.Start();
                    // Hidden keeps the buttons' layout space, so the header does not shift when
                    // polling makes them Visible again.
                    this.radioBtnSign.Visibility = Visibility.Hidden;
                    radioBtnUserMgr.Visibility = Visibility.Hidden;
                }

                // UserMgrCommand runs off the UI thread.
                Task.Factory.StartNew(() =>
                {
                    this.VM.UserMgrCommand.Execute(this);
                    // Ticks on the window's dispatcher, since this runs on a pool thread.
                    this.timer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Normal, this.Dispatcher);
                    // 3分钟刷新一次
                    timer.Tick += (s, o) =>
                    {
                        //这里是反复调用的方法
                        if (this.radioBtnUserMgr.IsChecked.Value)
                        {
                            this.F5();
                        }
                    };
                    // 设置定时工具timer中的时间间隔（毫秒）
                    timer.Interval = TimeSpan.FromMilliseconds(180000);
                    timer.Start();
                });
            }
            else
            {
                // SignMode 0 skips the list and the timers and shows the signing host that matches
                // the login type.
                this.SetVisibility();
            }
        }

        /// <summary>
        /// Runs on a pool thread for each tick. The lock skips a tick while the previous request is
        /// still running, which happens when one round takes longer than three seconds.
        /// </summary>
        private void timerGetUserRegisteStateFromJSGCElapsed(object sender, EventArgs e)
        {
            if (!LockGetUserRegisteStateFromJSGC())
            {
                return;
            }

            var url = $"{Config.BaseUrl}{Config.UrlPathCALoginCheckUserRegistedOfMultyIndustry}";
            string response = string.Empty;
            try
            {
                response = HttpRequstHelper.PostUrl(url,companyDataFromQRCode,"","",false);
                MCALoginCheckUserRegistedResponse rspObj = JsonConvert.DeserializeObject<MCALoginCheckUserRegistedResponse>(response);
                LoggingService.WriteLog($"【轮询多行业库】 url:{url} req:{companyDataFromQRCode} res:{response}");
                // On success the two logins run in order. If either fails it returns before Stop,
                // so the timer keeps firing and the whole check is retried three seconds later.
                if (rspObj != null && rspObj.Success)
                {
                    string msg = string.Empty;
                    if (!HttpRequstHelper.ToMCALogin(companyDataFromQRCode,out msg))//登录遥签签章
                    {
                        LoggingService.WriteLog("【轮询多行业库】登录失败");
                        MessageBox.Show(msg);
                        return;
                    }
                    else
                    {
                        if (!HttpRequstHelper.ToLogin(Config.UserName, Config.UserPWD, out string loginResultText))//登录驿合同
                        {
                            MessageBox.Show(loginResultText);
                            return;
                        }

                        // Stopped only after both logins succeed, so a failed login earlier leaves
                        // polling active.
                        this.timerGetUserRegisteStateFromJSGC.Stop();

                        // WPF controls may only be changed on their dispatcher thread, so each
                        // visibility change is marshalled with Invoke from this pool thread.
                        radioBtnSign.Dispatcher.Invoke(new Action(() => {
                            this.radioBtnSign.Visibility = Visibility.Visible;
                        }));
                        radioBtnUserMgr.Dispatcher.Invoke(new Action(() => {
                            this.radioBtnUserMgr.Visibility = Visibility.Visible;
                        }));
                        grid.Dispatcher.Invoke(new Action(() => {
                            this.grid.Visibility = Visibility.Visible;
                        }));
                        borderUser2.Dispatcher.Invoke(new Action(() => {
                            this.borderUser2.Visibility = Visibility.Hidden;
                        }));

                        //登录完成执行查询
                        this.ExeSearch();                        
                    }                    
                }                
                else if(rspObj != null && !rspObj.Success && rspObj.Code == 1002)
                {
                    LoggingService.WriteLog($"【轮询多行业库】 Code:1002 {rspObj.Msg}");
                    MessageBox.Show(rspObj.Msg);
                }
                else
                {
                    LoggingService.WriteLog("【轮询多行业库】");
                }
            }
            catch (Exception)
            {
                LoggingService.WriteLog($"【轮询多行业库】异常 req:{companyDataFromQRCode} res:{response}");
            }
            finally
            {
                // Runs on every exit path, including the early returns after failed logins, so the
                // next tick can take the lock.
                this.ReleaseLockGetUserRegisteStateFromJSGC();
            }
        }

        #region 搜索栏

        /// <summary>
        /// 设置搜索栏，文件列表是否显示
        /// </summary>
        private void SetVisibility(bool isSign = true)
        {
            if (this.VM.SignMode == 0)
            {
                //遥签
                if (this._loginType == LoginTypeEnum.QRCode)
                {
                    wfhostQRCode.Visibility = Visibility.Visible;
                    wfhost.Visibility = Visibility.Collapsed;
                }
                else
                {
                    wfhostQRCode.Visibility = Visibility.Collapsed;
                    wfhost.Visibility = Visibility.Visible;
                }

                borderUser.Visibility = Visibility.Collapsed;
                grid.Visibility = Visibility.Collapsed;
                // These buttons belong to the hosted Windows Forms control, so they are hidden
                // with Visible rather than Visibility.
                this.ucSign.picBtnClose.Visible = false;
                this.ucSign.picbtnSubmit.Visible = false;
            }
            else
            {
                if (isSign)
                {//显示签章文件列表
                    borderUser.Visibility = Visibility.Collapsed;
                    this.wfhost.Visibility = Visibility.Collapsed;
                    this.wfhostQRCode.Visibility = Visibility.Collapsed;
                    grid.Visibility = Visibility.Visible;
                }
                else
                {
                    this.grid.Visibility = Visibility.Collapsed;
                    this.wfhost.Visibility = Visibility.Collapsed;
                    this.wfhostQRCode.Visibility = Visibility.Collapsed;
                    this.borderUser.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// wfhost赋值控件
        /// </summary>
        public void ChangeSignForm(int type)
        {
            if (type == 1)
            {
                this.wfhostQRCode.Visibility = Visibility.Collapsed;
                this.wfhost.Visibility = Visibility.Visible;
            }
            else if (type == 2)
            {
                this.wfhostQRCode.Visibility = Visibility.Visible;
                this.wfhost.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        /// <summary>
        /// 标题栏 鼠标拖动窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Header_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, which is why it is checked first.
            if (e.LeftButton == MouseButtonState.Pressed) this.DragMove();
        }

        /// <summary>
        /// 文件检索框 回车事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.ExeSearch();
            }
        }

        /// <summary>
        /// 双击列表事件，签章文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtlist_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.ExeOpenFile();
        }

        /// <summary>
        /// 点击列表按钮事件，签章文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSignFile_Click(object sender, RoutedEventArgs e)
        {
            this.ExeOpenFile();
        }

        /// <summary>
        /// 打开签章文件方法
        /// </summary>
        private void ExeOpenFile()
        {
            // Only CA uses SignCommand; QRCode, QRCodeRegister and a null login type all go to
            // QRCodeSignCommand.
            if (_loginType == LoginTypeEnum.CA)
            {
                if (this.VM.SignCommand.CanExecute(this))
                {
                    this.VM.SignCommand.Execute(this);
                }
            }
            else
            {
                if (this.VM.QRCodeSignCommand.CanExecute(this))
                {
                    this.VM.QRCodeSignCommand.Execute(this);
                }
            }
        }

        /// <summary>
        /// 查询方法
        /// </summary>
        private void ExeSearch()
        {
            // Exceptions are logged and not rethrown, because this is called from click handlers,
            // the key handler and the polling timer thread.
            try
            {
                //判断是否能执行
                if (this.VM.SignListCommand.CanExecute(this))
                {
                    this.VM.SignListCommand.Execute(this);
                }
            }
            catch (Exception ex)
            {
                LoggingService.WriteLog(string.Format("Msg:{0}  StackTrace:{1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Reloads the user management browser, first through WebBrowser.Refresh and then through
        /// the MSHTML document's Refresh command; any failure is only logged.
        /// </summary>
        private void F5()
        {
            try
            {
                webBrowser.Refresh(true);
                ((mshtml.DispHTMLDocument)webBrowser.Document).execCommand("Refresh", false, null);
            }
            catch (Exception ex)
            {
                LoggingService.WriteLog(ex.Message);
            }
        }


        private void frmMain_Closed(object sender, EventArgs e)
        {
            // Only SignMode 1 runs CloseWindowCommand when the window closes.
            if (this.VM.SignMode == 1)
            {//控件模式关闭窗口
                this.VM.CloseWindowCommand.Execute(this);
            }
        }

        /// <summary>
        /// A static field, so one lock is shared by every Main instance; 0 means free and 1 means
        /// held.
        /// </summary>
        private static int timerGetUserRegisteStateFromJSGCLocker = 0;
        private bool LockGetUserRegisteStateFromJSGC()
        {
            // CompareExchange writes 1 only when the value is 0 and returns the prior value. A
            // return of 0 means this call took the lock; a return of 1 means another tick holds
            // it.
            if(Interlocked.CompareExchange(ref timerGetUserRegisteStateFromJSGCLocker,1, 0) == 0)
            {
                return true;
            }
            return false;
        }
        private bool ReleaseLockGetUserRegisteStateFromJSGC()
        {
            // Resets 1 to 0 and returns false if the lock was not held; the caller ignores the
            // result.
            if(Interlocked.CompareExchange(ref timerGetUserRegisteStateFromJSGCLocker,0,1) == 1)
            {
                return true;//修改成功，释放锁
            }
            return false;
        }

    }
}

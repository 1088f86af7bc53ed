/*
 * A WPF login window with two ways to sign in: a hardware key login and a QR code login against a
 * mobile CA service. A 3-second timer polls CryptoHelper for an inserted key and fills in its
 * name, and the login button checks the key PIN before it runs the view model's login command. For
 * QR login, a one-shot 100 ms timer fetches a QR image and its tid, then starts a 5-second timer
 * that polls the scan status. Status "03" sets off a chain: fetch the user info, check
 * registration with the trading system, push the info, log in, then run the view model's QR login
 * or register command. The shared qrCodeContext.Tid drives the polling (an empty Tid makes each
 * poll return at once), and the static isLocked flag keeps two status polls from running at the
 * same time.
 */
using GSignatureApplication.Common.Enums;
using GSignatureApplication.Entity;
using GSignatureApplication.Entity.QRCode;
using GSignatureApplication.VM;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.IO;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace GSignatureApplication
{
    /// <summary>
    /// Interaction logic for Login.xaml
    /// </summary>
    public partial class Login : Window
    {
        /// <summary>
        /// 防止多次扫码
        /// </summary>
        public static int isLocked = 0;
        /// <summary>
        /// Shared between the UI thread and the timer threads: Tid is written by GetQRCode and
        /// cleared when a QR flow ends or fails, and UserName is filled with the organisation name
        /// after a successful scan.
        /// </summary>
        private QRCodeContext qrCodeContext = null;
        private string userName;
        /// <summary>
        /// Only set through LoginType, so the user of the window decides whether UserName reports
        /// the key name or the QR organisation name.
        /// </summary>
        private LoginTypeEnum? loginType;
        private UserRegisteParameterModel userRegisteParameterModel;
        private string companyDataFromQRCode;

        public string UserName
        {
            get
            {
                // Any value other than CA, null included, reads the QR context, so for QR logins
                // this is empty until GetQRCodeLoginInfo has stored orgName.
                return this.loginType == LoginTypeEnum.CA ? this.txtCANum.Text : this.qrCodeContext.UserName;
            }
        }

        public LoginTypeEnum? LoginType { get => loginType; set => loginType = value; }
        public UserRegisteParameterModel UserRegisteParameterModel { get => userRegisteParameterModel; set => userRegisteParameterModel = value; }
        /// <summary>
        /// Holds the compact camelCase JSON of the registration parameters built in
        /// GetQRCodeLoginInfo, so it is empty until a QR scan has been processed.
        /// </summary>
        public string CompanyDataFromQRCode { get => companyDataFromQRCode; set => companyDataFromQRCode = value; }

        public System.Timers.Timer timer;
        public System.Timers.Timer timerQRCodeScan;
        public System.Timers.Timer timerGetQRCode;
        /// <summary>
        /// The DataContext is set before any timer starts, and the scan-status timer is only
        /// created here; the one-shot fetch timer starts it later.
        /// </summary>
        public Login()
        {
            InitializeComponent();

            vm = new LoginViewModel();
            qrCodeContext = new QRCodeContext();
            DataContext = vm;
            // Polls the key every 3 seconds until a serial number different from the one stored in
            // the text box Tag shows up.
            timer = new System.Timers.Timer(3000);
            timer.Elapsed += Timer_Elapsed;
            timer.Start();

            // AutoReset keeps its default of true, so once started it fires every 5 seconds until
            // it is stopped after a register or login hand-off.
            timerQRCodeScan = new System.Timers.Timer(5000);
            timerQRCodeScan.Elapsed += GetQRCodeIsScanedElapsed;

            timerGetQRCode = new System.Timers.Timer(100);
            // With AutoReset off, the first QR fetch runs once, 100 ms after construction, on a
            // thread pool thread rather than inside the constructor.
            timerGetQRCode.AutoReset =false;
            timerGetQRCode.Elapsed += GetQRCodeElapsed;
            timerGetQRCode.Start();
        }

        /// <summary>
        /// Runs on a thread pool thread, so the key is read there and only the text box is touched
        /// through Dispatcher.Invoke. When a new serial is seen, its CA name is shown, the serial
        /// is stored in Tag, and the timer is disabled, so the first key found stays displayed.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                string serialNumber =  CryptoHelper.GetSerialNumber();
                if (!string.IsNullOrEmpty(serialNumber))
                {
                    this.txtCANum.Dispatcher.Invoke(() =>
                    {
                        if (this.txtCANum.Tag.ToString() != serialNumber)
                        {
                            string caName = CryptoHelper.GetCAName();
                            this.txtCANum.Text = caName;
                            this.txtCANum.Tag = serialNumber;
                            timer.Enabled = false;
                        }
                    });
                }
            }
            catch(Exception ex)
            {
                // Exceptions, including any rethrown by Dispatcher.Invoke, are only logged; if
                // they happen before the timer is disabled, the next tick simply tries again.
                LoggingService.WriteLog(ex.Message);
            }
        }

        public LoginViewModel vm { get; set; }

        /// <summary>
        /// DragMove is called only while the left button is down, because WPF throws if DragMove
        /// runs without it.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //获得当前登录窗体本身
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
        /// <summary>
        /// The key checks are skipped only when both Config.TestCaName and Config.TestCaNum are
        /// non-empty. Otherwise it needs a key name in the box, a non-empty PIN and a successful
        /// CryptoHelper.Login before the command runs, and a rejected PIN clears the password box.
        /// </summary>
        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            #region 验证
            if (string.IsNullOrEmpty(Config.TestCaName) || string.IsNullOrEmpty(Config.TestCaNum))
            {
                if (string.IsNullOrEmpty(this.txtCANum.Text))
                {
                    System.Windows.Forms.MessageBox.Show("请插入CA锁！", "错误提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;

                }
                if (string.IsNullOrEmpty(this.password.Password))
                {
                    System.Windows.Forms.MessageBox.Show("请CA锁密码！", "错误提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
                if (!CryptoHelper.Login(this.password.Password))
                {
                    System.Windows.Forms.MessageBox.Show(" CA锁密码有误 ，请重新输入！  " + Environment.NewLine + "  注意： 请谨慎登录 防止被锁！ ");
                    this.password.Clear();
                    return;
                }
            }
            #endregion
            // The window itself is the command parameter, so the view model can read UserName,
            // LoginType and the other public members.
            if (vm.LoginCommand.CanExecute(this))
            {
                vm.LoginCommand.Execute(this);
            }
        }

        /// <summary>
        /// Does the same work as RefreshQrCode: it replaces the QR image and Tid, then makes sure
        /// the status poll is running.
        /// </summary>
        private void TabQRCodeLoginClicked()
        {
            this.InitQRCodeImg();

            if (timerQRCodeScan.Enabled == false)
            {
                timerQRCodeScan.Start();
            }
        }

        /// <summary>
        /// When the fetch fails it returns early, leaving the old image and Tid in place. The image
        /// is set through the dispatcher because this is also called from timer threads.
        /// </summary>
        private void InitQRCodeImg()
        {
            string qrcodeBase64Str;
            if (!this.GetQRCode(out qrcodeBase64Str))
            {
                return;
            }

            this.imgQRCode.Dispatcher.Invoke(() =>
              {
                  this.imgQRCode.Source = this.Base64ToImageSource(qrcodeBase64Str);
              });
        }

        /// <summary>
        /// Builds a request with a lowercase GUID nonce and a timestamp five minutes ahead of now,
        /// and fills in the signature last, after all the other fields are set. businessData is
        /// empty because a new code needs no tid.
        /// </summary>
        private bool GetQRCode(out string qrCodeBase64)
        {
            QRPostParam postParam = new QRPostParam();
            postParam.nonce = System.Guid.NewGuid().ToString().ToLower();
            postParam.timestamp = postParam.ConvertDataTimeToLong(DateTime.Now.AddMinutes(5)).ToString();
            postParam.authorization = postParam.getAuthorization(Config.ClientId, Config.ClientSecret);
            postParam.serviceCode = "sharedLoginRegistration";
            postParam.featureCode = "generateLoginQRCode";
            postParam.businessData = "";
            postParam.signature = postParam.getSignature().ToLower();
            qrCodeBase64 = string.Empty;
            try
            {
                string result = HttpRequstHelper.PostUrl(postParam);
                GetQRCodeContentResponse getQRCodeContentResponse = JsonConvert.DeserializeObject<GetQRCodeContentResponse>(result);
                // A non-200 code shows CODE-1001, logs the request headers with the authorization
                // masked, and returns false with the out value empty and Tid unchanged.
                if (getQRCodeContentResponse.code != 200)
                {
                    System.Windows.MessageBox.Show("获取二维码失败! CODE-1001");
                    LoggingService.WriteLog($"【请求移动CA】获取二维码失败 url:{Config.ServiceUrl} result:{result}");
                    LoggingService.WriteLog($"【请求移动CA】获取扫码状态失败 url:{Config.ServiceUrl} result:{result}");
                    LoggingService.WriteLog($"【请求移动CA】获取扫码状态失败head:nonce:{postParam.nonce}");
                    LoggingService.WriteLog($"【请求移动CA】获取扫码状态失败head:timestamp:{postParam.timestamp}");
                    LoggingService.WriteLog($"【请求移动CA】获取扫码状态失败head:authorization:***");
                    LoggingService.WriteLog($"【请求移动CA】获取扫码状态失败head:serviceCode=sharedLoginRegistration");
                    LoggingService.WriteLog($"【请求移动CA】获取扫码状态失败head:featureCode=generateLoginQRCode");
                    LoggingService.WriteLog($"【请求移动CA】获取扫码状态失败head:businessData:{postParam.businessData}");
                    LoggingService.WriteLog($"【请求移动CA】获取扫码状态失败head:signature:{postParam.signature}");
                    return false;
                }
                else
                {
                    // The new tid replaces the shared one, so the next status poll asks about this
                    // code instead of any earlier one.
                    qrCodeBase64 = getQRCodeContentResponse.data.qrCodeImageBase64;
                    this.qrCodeContext.Tid = getQRCodeContentResponse.data.tid;
                }
            }
            catch (Exception ex)
            {
                // Network or JSON failures are caught here and also return false, so InitQRCodeImg
                // keeps the previous image.
                System.Windows.MessageBox.Show("获取二维码异常！");
                LoggingService.WriteLog($"【请求移动CA】获取二维码异常 url:{Config.ServiceUrl} msg:{ex.Message}\n\n{ex.StackTrace}");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Turns the base64 text into bytes in a MemoryStream, and ImageSourceConverter decodes the
        /// image format from that stream.
        /// </summary>
        private ImageSource Base64ToImageSource(string base64Img)
        {
            MemoryStream stream = new MemoryStream(Convert.FromBase64String(base64Img));
            ImageSourceConverter strToImg = new ImageSourceConverter();
            return (ImageSource)strToImg.ConvertFrom(stream);
        }

        /// <summary>
        /// Fires on a thread pool thread every 5 seconds while the scan timer runs; ticks can
        /// overlap, which the lock in GetQRCodeIsScaned handles.
        /// </summary>
        private void GetQRCodeIsScanedElapsed(object sender, ElapsedEventArgs e)
        {
            this.GetQRCodeIsScaned();
        }

        /// <summary>
        /// The one-shot startup handler: it loads the first QR code and only then starts the status
        /// poll, so the poll has a Tid to send.
        /// </summary>
        private void GetQRCodeElapsed(object sender, ElapsedEventArgs e)
        {
            this.InitQRCodeImg();
            if (timerQRCodeScan.Enabled == false)
            {
                timerQRCodeScan.Start();
            }
        }

        /// <summary>
        /// Takes the shared lock first, so a tick that comes while an earlier poll or login flow is
        /// still running is logged and skipped. The finally block releases the lock on every path,
        /// early returns included.
        /// </summary>
        private void GetQRCodeIsScaned()
        {
            if (!LockQRCodeScan())
            {
                LoggingService.WriteLog("【请求移动CA】获取扫码状态，获取锁失败!");
                return;
            }
            QRPostParam postParam = new QRPostParam();
            postParam.nonce = System.Guid.NewGuid().ToString().ToLower();
            postParam.timestamp = postParam.ConvertDataTimeToLong(DateTime.Now.AddMinutes(5)).ToString();
            postParam.authorization = postParam.getAuthorization(Config.ClientId, Config.ClientSecret);
            postParam.serviceCode = "sharedLoginRegistration";
            postParam.featureCode = "queryQRCodeScannedStatus";
            postParam.businessData = postParam.getBusinessData("tid", this.qrCodeContext.Tid);
            postParam.signature = postParam.getSignature().ToLower();
            string result = string.Empty;
            try
            {
                // An empty Tid means no code has been fetched yet or the last flow has ended, so
                // nothing is sent until a refresh sets a new Tid.
                if (string.IsNullOrEmpty(this.qrCodeContext.Tid))
                {
                    return;
                }

                result = HttpRequstHelper.PostUrl(postParam);

                GetQRCodeIsScanedResponse getQrCodeIsScanedResponse = JsonConvert.DeserializeObject<GetQRCodeIsScanedResponse>(result);
                // A non-200 code shows CODE-1002 and returns with Tid kept, so the next tick asks
                // again.
                if (getQrCodeIsScanedResponse.code != 200)
                {
                    System.Windows.MessageBox.Show("获取扫码状态失败! CODE-1002");
                    LoggingService.WriteLog($"【请求移动CA】获取扫码状态失败 url:{Config.ServiceUrl} result:{result}");
                    LoggingService.WriteLog($"【请求移动CA】获取扫码状态失败head:nonce:{postParam.nonce}");
                    LoggingService.WriteLog($"【请求移动CA】获取扫码状态失败head:timestamp:{postParam.timestamp}");
                    LoggingService.WriteLog($"【请求移动CA】获取扫码状态失败head:authorization:***");
                    LoggingService.WriteLog($"【请求移动CA】获取扫码状态失败head:serviceCode=sharedLoginRegistration");
                    LoggingService.WriteLog($"【请求移动CA】获取扫码状态失败head:featureCode=queryQRCodeScannedStatus");
                    LoggingService.WriteLog($"【请求移动CA】获取扫码状态失败head:businessData:{postParam.businessData}");
                    LoggingService.WriteLog($"【请求移动CA】获取扫码状态失败head:signature:{postParam.signature}");
                    return;
                }
                else
                {
                    // Only status "03" moves forward; any other status waits for the next tick.
                    if (string.Compare(getQrCodeIsScanedResponse.data.scannedStatus, "03") == 0)
                    {
                        // Runs while this thread still holds the lock, so no other poll can start
                        // the login flow again until it finishes.
                        this.GetQRCodeLoginInfo();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingService.WriteLog($"【请求移动CA】获取扫码状态异常 url:{Config.ServiceUrl} result:{result} Message:{ex.Message} StackTrace:{ex.StackTrace}");
                // Clearing Tid after an exception turns the following polls into no-ops until a
                // new QR code is fetched.
                qrCodeContext.Tid = string.Empty;
            }
            finally
            {
                ReleaseQRCodeScan();
            }
        }

        /// <summary>
        /// Fetches the scanned user's details, accepts only loginUserType "02", and builds the
        /// registration parameters. An unregistered user is handed to the register command; any
        /// other user is pushed with ToMCALogin, logged in with the configured account, and handed
        /// to the QR login command. Every path that ends the flow clears Tid.
        /// </summary>
        private void GetQRCodeLoginInfo()
        {
            if (string.IsNullOrEmpty(this.qrCodeContext.Tid))
            {
                return;
            }
            string result = string.Empty;
            QRPostParam postParam = new QRPostParam();
            postParam.nonce = System.Guid.NewGuid().ToString().ToLower();
            postParam.timestamp = postParam.ConvertDataTimeToLong(DateTime.Now.AddMinutes(5)).ToString();
            postParam.authorization = postParam.getAuthorization(Config.ClientId, Config.ClientSecret);
            postParam.serviceCode = "sharedLoginRegistration";
            postParam.featureCode = "getUserAuthInfo";
            postParam.businessData = postParam.getBusinessData("tid", this.qrCodeContext.Tid);
            postParam.signature = postParam.getSignature().ToLower();
            string path = string.Empty;
            try
            {
                result = HttpRequstHelper.PostUrl(postParam);
                LoggingService.WriteLog($"【请求移动CA】获取主体信息，返回报文：{result}");

                GetQRCodeLoginInfoResponse qRCodeLoginInfoResponse = JsonConvert.DeserializeObject<GetQRCodeLoginInfoResponse>(result);
                if (qRCodeLoginInfoResponse.code == 200)
                {
                    // Any type but "02" clears Tid, so polling stops doing work until a new code
                    // is fetched.
                    if (qRCodeLoginInfoResponse.data.loginUserType != "02")
                    {
                        System.Windows.MessageBox.Show("请使用企业锁登陆");
                        qrCodeContext.Tid = string.Empty;
                        return;
                    }

                    // Read back by the UserName property when the login type is not CA.
                    this.qrCodeContext.UserName = qRCodeLoginInfoResponse.data.orgName;
                    JsonSerializerSettings setting = new JsonSerializerSettings();
                    //设置以驼峰法命名（默认是Pascal命名法，首字母大写，其余单词首字母也大写）
                    setting.ContractResolver = new CamelCasePropertyNamesContractResolver();

                    UserRegistedOfMultyIndustryPostParam param = new UserRegistedOfMultyIndustryPostParam();
                    param.UnifiedTransactionCode = qRCodeLoginInfoResponse.data.orgTransactionCode;
                    param.PersonalTransactionCode = qRCodeLoginInfoResponse.data.personalTransactionCode;
                    param.PersonName = qRCodeLoginInfoResponse.data.personalName;
                    param.TelephoneNum = qRCodeLoginInfoResponse.data.telephoneNumber;
                    param.LegalCode = qRCodeLoginInfoResponse.data.orgCode;
                    param.LegalName = qRCodeLoginInfoResponse.data.orgName;
                    param.AccessToken = "";
                    // The check above leaves "02" as the only possible value, so this always
                    // parses to 2.
                    param.LoginUserType = int.Parse(qRCodeLoginInfoResponse.data.loginUserType);
                    param.IdCardMD5 = qRCodeLoginInfoResponse.data.idCardHash;
                    param.PubCert = qRCodeLoginInfoResponse.data.signatureCert;
                    param.AlgorithmType = qRCodeLoginInfoResponse.data.publicKeyAlgorithm;
                    param.Tid = qRCodeLoginInfoResponse.data.tid;
                    // The same object is serialized twice: the compact copy is kept for
                    // CompanyDataFromQRCode, and the indented copy is sent to the registration
                    // check and to ToMCALogin.
                    this.companyDataFromQRCode = JsonConvert.SerializeObject(param, setting);
                    string json = JsonConvert.SerializeObject(param, Formatting.Indented, setting);
                    path = $"{Config.BaseUrl}{Config.UrlPathCALoginCheckUserRegistedOfMultyIndustry}";
                    result = HttpRequstHelper.PostUrl(path, json, "", "", false);
                    LoggingService.WriteLog($"【请求交易系统】用户是否已注册，url:{path} 返回报文：{result}");

                    MCALoginCheckUserRegistedResponse userRegistedResponse = JsonConvert.DeserializeObject<MCALoginCheckUserRegistedResponse>(result);
                    // A response body that deserializes to null shows CODE-1005 and returns
                    // without touching Tid.
                    if (userRegistedResponse == null)
                    {
                        System.Windows.MessageBox.Show("登录异常 请联系管理人员 CODE-1005");
                        return;
                    }
                    if (!userRegistedResponse.Success)
                    {
                        // Code 1002 shows the server's message and ends the flow; other failures
                        // count as an unregistered user and go to the register command.
                        if (userRegistedResponse.Code == 1002)
                        {
                            qrCodeContext.Tid = string.Empty;
                            System.Windows.MessageBox.Show(userRegistedResponse.Msg);
                            return;
                        }
                        else if (vm.QRCodeRegisterCommand.CanExecute(this))
                        {
                            // The register command receives the phone number, organisation code,
                            // person name, organisation name and organisation transaction code
                            // through this property.
                            this.UserRegisteParameterModel = new UserRegisteParameterModel(
                                qRCodeLoginInfoResponse.data.telephoneNumber,
                                qRCodeLoginInfoResponse.data.orgCode,
                                qRCodeLoginInfoResponse.data.personalName,
                                qRCodeLoginInfoResponse.data.orgName,
                                qRCodeLoginInfoResponse.data.orgTransactionCode
                                );

                            // Tid is cleared and polling is stopped before the command runs, so no
                            // later tick repeats this flow. If CanExecute returns false, control
                            // falls through to the push and login steps below.
                            qrCodeContext.Tid = string.Empty;
                            timerQRCodeScan.Stop();   /// 停止二维码状态扫码定时器
                            vm.QRCodeRegisterCommand.Execute(this);
                            return;
                        }
                    }

                    string logError = string.Empty;
                    // Pushes the indented JSON. The server's error text is shown when there is
                    // one, and CODE-1003 otherwise.
                    if (!HttpRequstHelper.ToMCALogin(json, out logError))
                    {
                        qrCodeContext.Tid = string.Empty;
                        System.Windows.MessageBox.Show(string.IsNullOrEmpty(logError) ? "登陆失败！CODE-1003" : logError);
                        LoggingService.WriteLog($"【请求交易系统】推送主体信息失败");
                        return;
                    }

                    string loginMsg = string.Empty;
                    bool isLogined = false;
                    try { 
                        // Logs in with Config.UserName and Config.UserPWD, not the scanned user's
                        // details. Its exceptions are caught on their own so they report
                        // CODE-1004.
                        isLogined = HttpRequstHelper.ToLogin(Config.UserName, Config.UserPWD, out loginMsg);
                    }
                    catch (Exception ex)
                    {
                        qrCodeContext.Tid = string.Empty;
                        LoggingService.WriteLog($"【请求交易系统】登陆交易系统失败 CODE-1004 msg:{ex.Message}\r\n{ex.StackTrace}");
                        System.Windows.MessageBox.Show("用户登录失败！CODE-1004");
                        return;
                    }

                    if (!isLogined)
                    {
                        qrCodeContext.Tid = string.Empty;
                        System.Windows.MessageBox.Show($"用户登录失败！原因：{loginMsg}");
                        LoggingService.WriteLog($"【请求交易系统】登陆交易系统失败 {Config.UserName}");
                        return;
                    }
                    // When CanExecute returns false, Tid stays set and the timer keeps running, so
                    // the next tick repeats the whole flow if the status is still "03".
                    if (vm.QRCodeLoginCommand.CanExecute(this))
                    {
                        qrCodeContext.Tid = string.Empty;
                        timerQRCodeScan.Stop();  /// 停止二维码状态扫码定时器
                        vm.QRCodeLoginCommand.Execute(this);
                    }
                }
                else
                {
                    // A non-200 info response is only logged, and Tid is kept so the next poll
                    // retries.
                    LoggingService.WriteLog($"【请求移动CA】获取主体信息失败 ");
                }
            }
            catch (Exception ex)
            {
                // Any other exception in the chain, including a failed int.Parse or a null data
                // object, ends the flow with the message shown and Tid cleared.
                qrCodeContext.Tid = string.Empty;
                System.Windows.MessageBox.Show($"用户登录失败！原因：{ex.Message}");
                LoggingService.WriteLog($"【获取主体信息并推送到交易系统异常】 msg{ex.Message} StackTrace:{ex.StackTrace}");
            }
        }
        private void CheckUserIsRegisted()
        {
        }
        private void CheckUserIsRegistedInMultiIndustryReporsitory()
        {
        }

        /// <summary>
        /// CompareExchange writes 1 only when the flag is 0, so just one caller sees the old value
        /// 0 and gets true. The flag is static, so it is shared by all Login instances.
        /// </summary>
        private bool LockQRCodeScan()
        {
            if (Interlocked.CompareExchange(ref isLocked, 1, 0) == 0)
            { //从第二个参数，我们可以看出 如果可以操作就就可以开启 其他线程就不能再操作了。有且只有这一个线程可以操作
                return true;
            }
            return false; //加锁失败。说明已有线程占有这个的资源
        }
        /// <summary>
        /// Resets the flag only if it is 1, and returns false when the lock was not held.
        /// </summary>
        private bool ReleaseQRCodeScan()
        {
            if (Interlocked.CompareExchange(ref isLocked, 0, 1) == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mouse handler that fetches a new code and Tid, replacing the old ones, and restarts
        /// polling if a register or login hand-off had stopped it. Called on the UI thread, its
        /// Dispatcher.Invoke runs the image update at once.
        /// </summary>
        private void RefreshQrCode(object sender, MouseButtonEventArgs e)
        {
            InitQRCodeImg();
            if (timerQRCodeScan.Enabled == false)
            {
                timerQRCodeScan.Start();
            }
        }

        /// <summary>
        /// Starts a process whose FileName is the configured link; the Process object is not kept
        /// after Start.
        /// </summary>
        private void OpenAPPLinkByBrowser(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.FileName = Config.APPContentsWebLink;
            process.Start();
        }
    }
}

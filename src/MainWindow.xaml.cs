/*
 * A window of buttons, each calling one HttpRequstHelper, CryptoHelper or FileHelper operation and
 * reporting the outcome in a message box. Logins use either the configured name and password or
 * the dongle's serial number. btnGetSignatureFiles_Click loads the unsigned PDF list into dtlist
 * and keeps its first entry in SignPdf. btnSubmit_Click later downloads that entry into
 * Config.DownFolder and submits it, so fetching must happen before submitting. Each navigation of
 * the embedded browser first switches it to silent mode.
 */
using GSignatureApplication.Entity;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using System.Windows.Shapes;
using GSignatureApplication.Util;
using System.IO;

namespace GSignatureApplication
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            // Hooked once here so silent mode is applied before every page loads, including the
            // first.
            webBrowser.Navigating += WebBrowserMain_Navigating;
        }

        private void btnReadKey_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null serial number stands for no dongle being found.
                var serialNumber = CryptoHelper.GetSerialNumber();

                MessageBox.Show(serialNumber == null ? "未检测到加密锁，请检查！" : serialNumber);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            string cfgLoginName = Config.CfgLoginName;
            string cfgLoginPWD = Config.CfgLoginPWD;
            if (HttpRequstHelper.ToLogin(cfgLoginName, cfgLoginPWD, out string result))
            {
                MessageBox.Show("登录成功！");
            }
            else
            {
                MessageBox.Show("登录初始化失败！" + result);
            }
        }

        private void btnLoginCA_Click(object sender, RoutedEventArgs e)
        {
            if (HttpRequstHelper.ToCALogin(CryptoHelper.GetSerialNumber(), out string result))
            {
                MessageBox.Show("登录成功！");
            }
            else
            {
                MessageBox.Show("登录初始化失败！" + result);
            }
        }

        private void btnUserMgr_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string baseUrl = Config.BaseUrl;
                string cfgLoginName = Config.CfgLoginName;
                string cfgLoginPWD = Config.CfgLoginPWD;
                // UserMgr gets the browser and the configured credentials before the employee page
                // under BaseUrl opens in that same browser.
                HttpRequstHelper.UserMgr(webBrowser, baseUrl, cfgLoginName, cfgLoginPWD);
                webBrowser.Navigate(string.Format("{0}/Enterprise/employee", baseUrl));
            }
            catch (Exception ex)
            { 
                LoggingService.WriteLog(string.Format("btnUserMgr_Click 异常 Msg:{0} StackTrace:{1}", ex.Message, ex.StackTrace));
                // Rethrown after logging, so the exception also reaches the application-level
                // dispatcher handler.
                throw;
            }
        }

        #region 加载url时隐藏脚本错误
        private void WebBrowserMain_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            SetWebBrowserSilent(sender as WebBrowser, true);
        }

        private void SetWebBrowserSilent(WebBrowser webBrowser, bool silent)
        {
            // The WPF WebBrowser keeps its ActiveX IWebBrowser2 object in this private field, and
            // setting Silent on it by late binding suppresses script error dialogs. When the field
            // or its value is null, nothing is set.
            FieldInfo fiComWebBrowser = typeof(WebBrowser).GetField("_axIWebBrowser2", BindingFlags.Instance | BindingFlags.NonPublic);
            if (fiComWebBrowser != null)
            {
                object objComWebBrowser = fiComWebBrowser.GetValue(webBrowser);
                if (objComWebBrowser != null)
                    objComWebBrowser.GetType().InvokeMember("Silent", BindingFlags.SetProperty, null, objComWebBrowser, new object[] { silent });
            }
        }
        #endregion

        private void btnSignature_Click(object sender, RoutedEventArgs e)
        {
        }

        private GSignatureApplication.Entity.SignPdfInfo SignPdf { set; get; }
        private void btnGetSignatureFiles_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                List<SignPdfInfo> list = HttpRequstHelper.GetUnSignPdfInfoList("", "", "", "");
                if (list != null)
                {
                    MessageBox.Show("获取成功！");
                    dtlist.ItemsSource = list;
                    // Only the first entry is kept for submitting, while the grid shows the whole
                    // list.
                    SignPdf = list[0];
                }
                else
                    MessageBox.Show("未获取到数据！");
            }
            catch (Exception ex)
            {
                MessageBox.Show("获取失败！" + ex.Message);
            }
        }

        private void btnSubmit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var signPdfInfo = SignPdf;
                // Leading slashes are trimmed because BaseUrl is joined without a separator: a
                // base ending in "/" plus "/files/a.pdf" gives the base followed by "files/a.pdf".
                var downFileUrl = Config.BaseUrl + signPdfInfo.downloadUrl.TrimStart('/');
                var fileSavePath = System.IO.Path.Combine(Config.DownFolder, SignPdf.savePath);
                // Path.Combine returns savePath alone when it is rooted, and ".." segments can
                // climb out of DownFolder, so the combined path is checked before anything is
                // written.
                if (!IsInsideFolder(Config.DownFolder, fileSavePath))
                {
                    MessageBox.Show("提交失败！");
                    return;
                }

                FileHelper.download(downFileUrl, fileSavePath, false);
                if (!File.Exists(fileSavePath))
                {
                    MessageBox.Show("文件不存在或者下载失败！");
                    return;
                }

                // The server-supplied relative path is replaced by the full local path before
                // SubmitFile uses the record.
                signPdfInfo.savePath = fileSavePath;
                bool result = HttpRequstHelper.SubmitFile(signPdfInfo);
                if (result)
                {
                    MessageBox.Show("提交成功！");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("提交失败！" + ex.Message);
            }
        }

        /// <summary>
        /// Normalises both paths with GetFullPath and compares them as case-insensitive prefixes. A
        /// separator is appended to the folder so a sibling with a longer name does not match: with
        /// folder C:\down, C:\down\a.pdf passes but C:\downloads\a.pdf fails. An empty or null
        /// folder means the current directory.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string baseFull = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!baseFull.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                baseFull += System.IO.Path.DirectorySeparatorChar;
            string full = System.IO.Path.GetFullPath(path);
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        private void btnLogout_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only a true result is reported; a false one shows nothing.
                bool result = HttpRequstHelper.LoginOut();
                if (result)
                {
                    MessageBox.Show("提交成功！");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("提交失败！" + ex.Message);
            }
        }
    }
}

/*
 * Supplies the login window's three commands. CALogin signs in with the CA number in two server
 * steps and then closes the window. The two QRCodeLogin commands differ only in the login type
 * they record, and each of them just closes the window through Finish. Finish sets DialogResult,
 * which WPF allows only on a window shown with ShowDialog.
 */
using GSignatureApplication.Common.Enums;
using System;
using System.Windows;
using System.Windows.Input;

namespace GSignatureApplication.VM
{
    public class LoginViewModel
    {
        public LoginViewModel()
        {
            this.LoginCommand = new CALogin();
            this.QRCodeLoginCommand = new QRCodeLogin(LoginTypeEnum.QRCode);
            this.QRCodeRegisterCommand = new QRCodeLogin(LoginTypeEnum.QRCodeRegister);
        }

        public ICommand LoginCommand { set; get; }
        public ICommand QRCodeLoginCommand { set; get; }
        public ICommand QRCodeRegisterCommand { set; get; }

        /// <summary>
        /// 登录完成：记录登录方式，Tag 为签章模式（1：签章列表），关闭登录窗体。
        /// 扫码登录在定时器线程上调用，经 Dispatcher 执行
        /// </summary>
        private static void Finish(Login win, LoginTypeEnum loginType)
        {
            // Invoke runs synchronously on the window's UI thread, so the caller waits until the
            // result is set.
            win.Dispatcher.Invoke(() =>
            {
                win.LoginType = loginType;
                win.Tag = 1;
                win.DialogResult = true;
            });
        }

        #region Command Execute
        /// <summary>
        /// CA锁登录：按锁的证书序列号取账号，再登录交易平台
        /// </summary>
        class CALogin : ICommand
        {
            public event EventHandler CanExecuteChanged;

            public bool CanExecute(object parameter)
            {
                return parameter is Login;
            }

            public void Execute(object parameter)
            {
                var win = parameter as Login;
                try
                {
                    // 两个测试配置都有时，不读锁，用配置的编号和名称
                    if (!string.IsNullOrEmpty(Config.TestCaName) && !string.IsNullOrEmpty(Config.TestCaNum))
                    {
                        // The test name goes into Text for display, while the number goes into
                        // Tag, which is what the login call reads.
                        win.txtCANum.Text = Config.TestCaName;
                        win.txtCANum.Tag = Config.TestCaNum;
                    }
                    string msg;
                    // A null Tag throws NullReferenceException, which the catch below reports as a
                    // login failure. ToLogin runs only when ToCALogin succeeds, and msg comes from
                    // whichever call failed.
                    if (!HttpRequstHelper.ToCALogin(win.txtCANum.Tag.ToString(), out msg)
                        || !HttpRequstHelper.ToLogin(Config.UserName, Config.UserPWD, out msg))
                    {
                        MessageBox.Show("登录失败！" + msg);
                        return;
                    }
                    Finish(win, LoginTypeEnum.CA);
                }
                catch (Exception ex)
                {
                    LoggingService.WriteLog(string.Format("LoginCommand Msg:{0} StackTrace:{1}", ex.Message, ex.StackTrace));
                    MessageBox.Show("登录失败！" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 扫码登录（Login 已完成交易平台登录）或扫码企业未注册（进入主窗体的注册页面）
        /// </summary>
        class QRCodeLogin : ICommand
        {
            private readonly LoginTypeEnum loginType;

            public QRCodeLogin(LoginTypeEnum loginType)
            {
                this.loginType = loginType;
            }

            public event EventHandler CanExecuteChanged;

            public bool CanExecute(object parameter)
            {
                return parameter is Login;
            }

            public void Execute(object parameter)
            {
                // The cast throws InvalidCastException for anything other than a Login; CanExecute
                // is what keeps other parameters out.
                Finish((Login)parameter, loginType);
            }
        }
        #endregion
    }
}

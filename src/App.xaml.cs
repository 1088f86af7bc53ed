/*
 * Starts the application only when it runs with administrator rights. An elevated process shows
 * the Login dialog, builds a GSApplicationContext from what was entered there, opens Main modally
 * and then exits. A process without those rights starts its own executable again through the UAC
 * prompt and shuts itself down. Two global handlers, registered first, log exceptions from the UI
 * thread and from other threads; the UI-thread one also marks them handled so the application
 * keeps running.
 */
using GSignatureApplication.Entity;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Security.Principal;
using System.Windows;
using System.Windows.Interop;

namespace GSignatureApplication
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Holds the Main window opened after a successful login so other code can reach it
        /// statically; it stays null until then.
        /// </summary>
        public static Main mainWin;
        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                base.OnStartup(e);
                // Registered before any window is created, so exceptions from the login and main
                // windows reach the handlers below.
                Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

                // 判断是否具有管理员权限
                WindowsPrincipal windowsPrincipal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                if (windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    Login login = new Login();
                    if (login.ShowDialog() == true)
                    {
                        // The sign mode comes from the dialog's Tag, which must hold a boxed int;
                        // anything else makes the cast throw, and the outer catch logs it and
                        // shuts down.
                        var signMode = (int)login.Tag;
                        var userName = login.UserName;
                        var userContext = new GSApplicationContext(signMode, userName, login.LoginType, login.UserRegisteParameterModel, login.CompanyDataFromQRCode);
                        var mainWindow = new Main(userContext);
                        mainWin = mainWindow;

                        // The login timer is stopped before the dialog closes so it no longer
                        // fires once Main takes over.
                        login.timer.Enabled = false;
                        login.Close();
                        mainWindow.ShowDialog();
                    }
                    // Reached both when login is cancelled and after Main closes, and it ends the
                    // process directly.
                    Environment.Exit(0);
                }
                else
                {
                    ProcessStartInfo processStartInfo = new ProcessStartInfo();//创建启动对象
                    // The runas verb only works through the shell, so UseShellExecute must be
                    // true.
                    processStartInfo.UseShellExecute = true;
                    processStartInfo.WorkingDirectory = Environment.CurrentDirectory;
                    processStartInfo.FileName = Assembly.GetExecutingAssembly().Location;//设置启动动作,确保文件名是完整路径  
                    processStartInfo.Verb = "runas";//设置启动动作,runas是必需的,启动管理员权限进程  
                    try
                    {
                        Process.Start(processStartInfo); //如果不是管理员，则启动UAC  
                    }
                    catch (Exception ex)
                    {
                        // Process.Start throws when the UAC prompt is declined, and this copy then
                        // shuts down without an elevated one running.
                        LoggingService.WriteLog(string.Format("Process.Start Error Msg:{0} StackTrace:{1}", ex.Message, ex.StackTrace));
                        Application.Current.Shutdown();
                        return;
                    }
                    Application.Current.Shutdown();//退出自己  
                }
            }
            catch (Exception ex)
            {
                LoggingService.WriteLog(string.Format("OnStartup Msg:{0} StackTrace:{1}", ex.Message, ex.StackTrace));
                Application.Current.Shutdown();
            }
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                if (e.ExceptionObject is Exception)
                {
                    Exception argException = (Exception)e.ExceptionObject;
                    LoggingService.WriteLog(string.Format("软件运行异常，操作停止！[{0}]", argException.Message));
                }
                else
                {
                    LoggingService.WriteLog("软件运行异常，操作停止！ ");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("软件运行异常，{0}  {1}", ex.Message, ex.StackTrace));
            }
        }

        private void Current_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                LoggingService.WriteLog("OnStartup" + e.Exception.Message);
                // Marking the exception handled keeps the dispatcher, and so the application,
                // running after the error is logged.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("软件运行异常，{0} {1}", ex.Message, ex.StackTrace));
            }
        }
    }
}

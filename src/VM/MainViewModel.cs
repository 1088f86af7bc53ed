/*
 * Backs the Main window's bindings with search fields, the sign mode, the login type and a set of
 * commands, each a nested ICommand class. All commands except minimise and maximise expect the
 * Main window itself as their parameter and work on its controls directly. They read the search
 * boxes, fill dtlist and switch which of the list grid, the signing host and the QR code signing
 * host is visible. SignMode, set at construction, decides whether user management is shown,
 * whether a search reaches the server and whether closing logs out.
 */
using GSignatureApplication.Common.Enums;
using GSignatureApplication.Entity;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace GSignatureApplication.VM
{
    public class MainViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// SignListCommand and SearchCommand each get their own SearchSignFiles instance and so
        /// behave the same; the search text properties start null, and only FileType has a default.
        /// </summary>
        public MainViewModel(int signMode, LoginTypeEnum? loginType)
        {
            // The handler subscribed here does nothing.
            this.PropertyChanged += OnPropertyChanged;
            this.SignListCommand = new SearchSignFiles();
            this.UserMgrCommand = new UserMgr();
            this.MinWindowCommand = new MinWindow();
            this.MaxWindowCommand = new MaxWindow();
            this.CloseWindowCommand = new Close();

            this.SearchCommand = new SearchSignFiles();
            this.SignCommand = new Sign();
            this.QRCodeSignCommand = new QRCodeSign();


            this.SignMode = signMode;
            this.LoginType = loginType;
        }

        protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        public ObservableCollection<SignPdfInfo> DataSource { set; get; }
        public string FileName { set; get; }
        public string ProjectCode { set; get; }
        public string ProjectName { set; get; }
        /// <summary>
        /// Defaults to the combo box's all-types entry, which the search treats as no type filter.
        /// </summary>
        public string FileType { set; get; } = "--全部--";
        public ICommand SignListCommand { set; get; }
        public ICommand UserMgrCommand { set; get; }
        public ICommand MinWindowCommand { set; get; }
        public ICommand MaxWindowCommand { set; get; }
        public ICommand CloseWindowCommand { set; get; }
        public ICommand SearchCommand { set; get; }
        public ICommand SignCommand { set; get; }
        public ICommand QRCodeSignCommand { set; get; }

        public Nullable<LoginTypeEnum> LoginType { set; get; }
        public int SignMode { set; get; }

        /// <summary>
        /// Computed from SignMode on each read: only mode 1 shows the user management controls, and
        /// any other mode collapses them.
        /// </summary>
        public Visibility UserMgrVisibility
        {
            get
            {
                return this.SignMode == 1 ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility SignControlVisibility { set; get; }
        public event PropertyChangedEventHandler PropertyChanged;



        #region Command Execute
        /// <summary>
        /// 获取待签收PDF列表
        /// </summary>
        class SearchSignFiles : ICommand
        {
            public event EventHandler CanExecuteChanged;

            public bool CanExecute(object parameter)
            {
                return true;
            }

            /// <summary>
            /// Does nothing without a Main window as its parameter. The filters are read inside
            /// Dispatcher.Invoke, which runs synchronously on the UI thread, so the values are in
            /// place before the request is sent even when the command runs off that thread. The
            /// grid is replaced on the UI thread the same way.
            /// </summary>
            public void Execute(object parameter)
            {
                try
                {
                    var win = parameter as Main;
                    if (win == null)
                        return;

                    MainViewModel vm = null;
                    string pdfName = string.Empty;
                    string tenderProjectName = string.Empty;
                    string tenderProjectCode = string.Empty;
                    string pdfType = string.Empty;
                    win.Dispatcher.Invoke(() =>
                    {
                        vm = win.DataContext as MainViewModel;
                        pdfName = win.txtSearch_FileName.Text.Trim();
                        tenderProjectName = win.txtSearch_ProjectName.Text.Trim();
                        tenderProjectCode = win.txtSearch_ProjectCode.Text.Trim();
                        // The all-types entry maps to an empty type, so no type filter is sent;
                        // any other text is sent trimmed.
                        pdfType = win.cbx_FileType.Text.Trim() == "--全部--" ? string.Empty : win.cbx_FileType.Text.Trim();
                    });
                    // Sign mode 0 never queries the server and leaves the grid as it was.
                    if (vm.SignMode == 0)
                        return;

                    var list = HttpRequstHelper.GetUnSignPdfInfoList(pdfName, tenderProjectName, tenderProjectCode, pdfType);
                    if (list != null)
                    {
                        var dataSource = new ObservableCollection<SignPdfInfo>(list);
                        win.Dispatcher.Invoke(() =>
                        {
                            win.dtlist.ItemsSource = dataSource;
                        });
                    }
                    else
                    {
                        // A null list clears the grid rather than keeping earlier results.
                        win.Dispatcher.Invoke(() =>
                        {
                            win.dtlist.ItemsSource = null;
                        });
                    }
                }
                catch (Exception ex)
                {
                    LoggingService.WriteLog(string.Format("Msg:{0}  StackTrace:{1}", ex.Message, ex.StackTrace));
                    MessageBox.Show(string.Format("获取数据失败！{0}", ex.Message));
                }
            }
        }

        class UserMgr : ICommand
        {
            public event EventHandler CanExecuteChanged;

            public bool CanExecute(object parameter)
            {
                return true;
            }

            /// <summary>
            /// Uses Config.UserMgrUrl, UserName and UserPWD, not the BaseUrl and login settings
            /// used elsewhere. The helper runs on the browser's dispatcher because it works with
            /// the WebBrowser control, and errors are logged and then rethrown.
            /// </summary>
            public void Execute(object parameter)
            {
                try
                {
                    LoggingService.WriteLog("UserMgr：UserMgr1");
                    var win = parameter as Main;
                    if (win == null)
                        return;
                    win.webBrowser.Dispatcher.Invoke(() =>
                    {
                        string baseUrl = Config.UserMgrUrl;
                        string cfgLoginName = Config.UserName;
                        string cfgLoginPWD = Config.UserPWD;
                        HttpRequstHelper.UserMgr(win.webBrowser, baseUrl, cfgLoginName, cfgLoginPWD);
                    });
                }
                catch (Exception ex)
                {
                    LoggingService.WriteLog(string.Format("UserMgr.Execute 异常 Msg:{0} StackTrace:{1}", ex.Message, ex.StackTrace));
                    throw;
                }
            }
        }
        #endregion




        #region Window Command
        class MinWindow : ICommand
        {
            public event EventHandler CanExecuteChanged;

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                // A direct cast: a null parameter does nothing, while a parameter that is not a
                // Window throws.
                Window win = (Window)parameter;
                if (win != null)
                {
                    win.WindowState = WindowState.Minimized;
                }
            }
        }

        class MaxWindow : ICommand
        {
            public event EventHandler CanExecuteChanged;

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                Window win = (Window)parameter;
                if (win != null)
                {
                    // Toggles between maximised and normal, so a minimised window becomes
                    // maximised.
                    if (win.WindowState == WindowState.Maximized)
                    {
                        win.WindowState = WindowState.Normal;
                    }
                    else
                    {
                        win.WindowState = WindowState.Maximized;
                    }
                }
            }
        }

        class Close : ICommand
        {
            public event EventHandler CanExecuteChanged;

            /// <summary>
            /// Kept on the command instance, so logout runs at most once for this command however
            /// often it executes.
            /// </summary>
            public bool isExecute = false;
            public bool CanExecute(object parameter)
            {
                return true;
            }

            /// <summary>
            /// Closes the window and its signing control, logs out in sign mode 1, then deletes
            /// Config.DownFolder with every file downloaded into it. All steps share one try, so a
            /// failure in an early step skips the later ones and is only logged.
            /// </summary>
            public void Execute(object parameter)
            {
                try
                {
                    var win = parameter as Main;
                    win?.Close();

                    win.ucSign.Close();

                    if (!isExecute && win.VM.SignMode == 1)
                    {
                        HttpRequstHelper.LoginOut();
                        isExecute = true;
                    }
                    if (System.IO.Directory.Exists(Config.DownFolder))
                    {
                        System.IO.Directory.Delete(Config.DownFolder, true);
                    }
                }
                catch (Exception ex)
                {
                    LoggingService.WriteLog(string.Format("Msg:{0} StackTrace:{1}", ex.Message, ex.StackTrace));
                }
            }
        }

        #endregion


        #region Sign
        class Sign : ICommand
        {
            public event EventHandler CanExecuteChanged;

            public bool CanExecute(object parameter)
            {
                // Enabled only for a Main window with a row selected in dtlist.
                var win = parameter as Main;
                if (win == null)
                    return false;
                if (win.dtlist.SelectedItem == null)
                    return false;
                return true;
            }

            public void Execute(object parameter)
            {
                try
                {
                    var win = parameter as Main;
                    // While the selected file is signed, the signing host replaces the list grid
                    // and the QR code host stays hidden.
                    win.wfhost.Visibility = Visibility.Visible;
                    win.wfhostQRCode.Visibility = Visibility.Hidden;
                    win.grid.Visibility = Visibility.Hidden;

                    SignPdfInfo selectItem = win.dtlist.SelectedItem as SignPdfInfo;
                    if (selectItem != null)
                    {
                        LoggingService.WriteLog(" attachId: " + selectItem.attachId);
                        win.ucSign.Init(selectItem, win, true, true);
                        // FromResult is read as soon as Init returns; No brings the list grid back
                        // and hides both signing hosts.
                        if (win.ucSign.FromResult == System.Windows.Forms.DialogResult.No)
                        {
                            win.wfhost.Visibility = Visibility.Hidden;
                            win.wfhostQRCode.Visibility = Visibility.Hidden;
                            win.grid.Visibility = Visibility.Visible;
                        }
                    }
                }
                catch (Exception ex)
                {
                    LoggingService.WriteLog(string.Format("Msg:{0} StackTrace:{1}", ex.Message, ex.StackTrace));
                }
            }
        }

        class QRCodeSign : ICommand
        {
            public event EventHandler CanExecuteChanged;

            public bool CanExecute(object parameter)
            {
                var win = parameter as Main;
                if (win == null)
                    return false;
                if (win.dtlist.SelectedItem == null)
                    return false;
                return true;
            }

            /// <summary>
            /// Follows the same flow as Sign but with the QR code signing control and its host; the
            /// numbered log entries show how far execution got.
            /// </summary>
            public void Execute(object parameter)
            {
                try
                {
                    LoggingService.WriteLog("QRCodeSign Execute-1");
                    var win = parameter as Main;
                    win.wfhost.Visibility = Visibility.Hidden;
                    win.grid.Visibility = Visibility.Hidden;
                    win.wfhostQRCode.Visibility = Visibility.Visible;

                    SignPdfInfo selectItem = win.dtlist.SelectedItem as SignPdfInfo;
                    if (selectItem != null)
                    {
                        LoggingService.WriteLog(" attachId: " + selectItem.attachId);
                        win.ucSignQRCode.Init(selectItem, win, true, true);

                        LoggingService.WriteLog("QRCodeSign Execute-2");
                        if (win.ucSignQRCode.FromResult == System.Windows.Forms.DialogResult.No)
                        {
                            win.wfhost.Visibility = Visibility.Hidden;
                            win.wfhostQRCode.Visibility = Visibility.Hidden;
                            win.grid.Visibility = Visibility.Visible;
                        }

                        LoggingService.WriteLog("QRCodeSign Execute-3");
                    }
                }
                catch (Exception ex)
                {
                    LoggingService.WriteLog(string.Format("Msg:{0} StackTrace:{1}", ex.Message, ex.StackTrace));
                }
            }
        }

        #endregion

    }
}

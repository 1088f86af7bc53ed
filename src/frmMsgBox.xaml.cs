/*
 * A confirmation dialog. The constructor shows the given text and only OK sets a result, so
 * closing the window any other way makes ShowDialog return false.
 */
using System.Windows;

namespace GSignatureApplication
{
    /// <summary>
    /// 确认框：确定返回 true，取消返回 false
    /// </summary>
    public partial class frmMsgBox : Window
    {
        public frmMsgBox(string message)
        {
            InitializeComponent();
            this.txtMessage.Text = message;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}

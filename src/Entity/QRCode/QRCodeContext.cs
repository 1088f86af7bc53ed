namespace GSignatureApplication.Entity.QRCode
{
    /// <summary>
    /// 扫码登录上下文
    /// </summary>
    public class QRCodeContext
    {
        /// <summary>
        /// 二维码事务号
        /// </summary>
        public string Tid { get; set; }
        /// <summary>
        /// 扫码确认的企业名称
        /// </summary>
        public string UserName { get; set; }
    }
}

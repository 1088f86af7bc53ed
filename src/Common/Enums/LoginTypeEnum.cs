namespace GSignatureApplication.Common.Enums
{
    /// <summary>
    /// 登录方式
    /// </summary>
    public enum LoginTypeEnum
    {
        /// <summary>
        /// CA锁登录
        /// </summary>
        CA,
        /// <summary>
        /// 移动CA扫码登录
        /// </summary>
        QRCode,
        /// <summary>
        /// 移动CA扫码，企业未注册，先注册
        /// </summary>
        QRCodeRegister
    }
}

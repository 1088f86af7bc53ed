/*
 * A property bag for the subject of a registration check or a mobile CA login, with no validation.
 * LoginUserType is an int here, but QRCodeLoginInfo.loginUserType is a string such as 02.
 */
namespace GSignatureApplication.Entity
{
    /// <summary>
    /// 多行业库注册查询及移动CA登录的主体信息
    /// </summary>
    public class UserRegistedOfMultyIndustryPostParam
    {
        public string UnifiedTransactionCode { get; set; }
        public string PersonalTransactionCode { get; set; }
        public string PersonName { get; set; }
        public string TelephoneNum { get; set; }
        public string LegalCode { get; set; }
        public string LegalName { get; set; }
        public string AccessToken { get; set; }
        public int LoginUserType { get; set; }
        public string IdCardMD5 { get; set; }
        public string PubCert { get; set; }
        public string AlgorithmType { get; set; }
        public string Tid { get; set; }
    }
}

/*
 * Carries the result of login to the next window: the signing mode, the user name, how the user
 * logged in and, for QR-code flows, the registration parameters and the scanned company data. All
 * values come in through the constructor and nothing is checked or derived.
 */
using GSignatureApplication.Common.Enums;

namespace GSignatureApplication.Entity
{
    /// <summary>
    /// 登录后交给主窗体的上下文
    /// </summary>
    public class GSApplicationContext
    {
        public GSApplicationContext(int flag, string username, LoginTypeEnum? loginTypeEnum, UserRegisteParameterModel userRegisteParameterModel, string companyDataFromQRCode)
        {
            Flag = flag;
            Username = username;
            LoginTypeEnum = loginTypeEnum;
            UserRegisteParameterModel = userRegisteParameterModel;
            CompanyDataFromQRCode = companyDataFromQRCode;
        }

        /// <summary>
        /// 签章模式：1 签章列表，0 本地文件
        /// </summary>
        public int Flag { get; set; }
        public string Username { get; set; }
        /// <summary>
        /// Nullable, so a context can be built without a recorded login type.
        /// </summary>
        public LoginTypeEnum? LoginTypeEnum { get; set; }
        public UserRegisteParameterModel UserRegisteParameterModel { get; set; }
        /// <summary>
        /// 扫码得到的主体信息（驼峰命名的JSON）
        /// </summary>
        public string CompanyDataFromQRCode { get; set; }
    }
}

/*
 * Holds five registration values as strings, set once through the constructor and stored without
 * checks. The class does no encoding itself.
 */
namespace GSignatureApplication.Entity
{
    /// <summary>
    /// 企业注册页面参数（驼峰命名、Base64后拼接到注册地址）
    /// </summary>
    public class UserRegisteParameterModel
    {
        public UserRegisteParameterModel(string telephoneNum, string legalCode, string userName, string legalName, string unifiedTransactionCode)
        {
            TelephoneNum = telephoneNum;
            LegalCode = legalCode;
            UserName = userName;
            LegalName = legalName;
            UnifiedTransactionCode = unifiedTransactionCode;
        }

        public string TelephoneNum { get; set; }
        public string LegalCode { get; set; }
        /// <summary>
        /// 扫码人姓名
        /// </summary>
        public string UserName { get; set; }
        public string LegalName { get; set; }
        public string UnifiedTransactionCode { get; set; }
    }
}

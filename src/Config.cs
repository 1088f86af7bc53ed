/*
 * Exposes the program's settings as static properties, each read once from appSettings when the
 * class is first used. DownFolder is made absolute against the program directory, so a relative
 * setting such as Downloads points beside the executable. UserName, UserPWD and Token have no
 * initializer and stay null until something assigns them.
 */
using System;
using System.Configuration;
using System.IO;

namespace GSignatureApplication
{
    /// <summary>
    /// 配置信息，取自 App.config 的 appSettings；UserName、UserPWD、Token 在登录时写入
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// 交易平台地址，以“/”结尾
        /// </summary>
        public static string BaseUrl { get; set; } = Get("BaseUrl");
        /// <summary>
        /// 附件下载地址，以“/”结尾
        /// </summary>
        public static string DownloadUrl { get; set; } = Get("DownloadUrl");
        /// <summary>
        /// 下载文件的本地目录，相对路径基于程序目录
        /// </summary>
        public static string DownFolder { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Get("DownFolder"));
        public static string UserMgrUrl { get; set; } = Get("UserMgrUrl");
        public static string APPContentsWebLink { get; set; } = Get("APPContentsWebLink");
        /// <summary>
        /// 请求超时（秒）
        /// </summary>
        public static int RequestTimeOut { get; set; } = int.Parse(Get("RequestTimeOut"));
        /// <summary>
        /// 调试：记录请求日志，签章提交不上传
        /// </summary>
        public static bool IsDebug { get; set; } = bool.Parse(Get("IsDebug"));
        /// <summary>
        /// 本地调试：移动CA登录改用 TestBaseUrlForLocalCALogin
        /// </summary>
        public static bool IsDevDebug { get; set; } = bool.Parse(Get("IsDevDebug"));
        public static string TestBaseUrlForLocalCALogin { get; set; } = Get("TestBaseUrlForLocalCALogin");
        /// <summary>
        /// 测试用CA锁名称、编号，两者都配置时不读锁
        /// </summary>
        public static string TestCaName { get; set; } = Get("TestCaName");
        /// <summary>
        /// TestCaName and TestCaNum both have to be non-empty before the CA login command skips the
        /// key; one of them alone changes nothing.
        /// </summary>
        public static string TestCaNum { get; set; } = Get("TestCaNum");
        /// <summary>
        /// 测试窗体的登录账号
        /// </summary>
        public static string CfgLoginName { get; set; } = Get("CfgLoginName");
        /// <summary>
        /// Paired with CfgLoginName as the test window's account.
        /// </summary>
        public static string CfgLoginPWD { get; set; } = Get("CfgLoginPWD");
        public static string UrlPathCALoginAppLogin { get; set; } = Get("UrlPathCALoginAppLogin");
        public static string UrlPathCALoginCheckUserRegistedOfMultyIndustry { get; set; } = Get("UrlPathCALoginCheckUserRegistedOfMultyIndustry");
        /// <summary>
        /// 多行业库注册页面：URLJSGC + UrlPathRegister + UrlParameterOfRegister + 参数
        /// </summary>
        public static string URLJSGC { get; set; } = Get("URLJSGC");
        public static string UrlPathRegister { get; set; } = Get("UrlPathRegister");
        public static string UrlParameterOfRegister { get; set; } = Get("UrlParameterOfRegister");
        /// <summary>
        /// 移动CA服务
        /// </summary>
        public static string ServiceUrl { get; set; } = Get("ServiceUrl");
        public static string ServiceSignUrl { get; set; } = Get("ServiceSignUrl");
        public static string TradingSystemCode { get; set; } = Get("TradingSystemCode");
        public static string ClientId { get; set; } = Get("ClientId");
        public static string ClientSecret { get; set; } = Get("ClientSecret");
        /// <summary>
        /// The key read here is signatureSecret, whose first letter differs in case from the
        /// property name.
        /// </summary>
        public static string SignatureSecret { get; set; } = Get("signatureSecret");

        /// <summary>
        /// LoginViewModel's CA login passes UserName and UserPWD to HttpRequstHelper.ToLogin
        /// straight after ToCALogin returns true, so they must hold the account by then.
        /// </summary>
        public static string UserName { get; set; }
        public static string UserPWD { get; set; }
        public static string Token { get; set; }

        /// <summary>
        /// AppSettings gives null for an absent key, so a string setting just becomes null. A
        /// missing or malformed RequestTimeOut, IsDebug or IsDevDebug makes int.Parse or bool.Parse
        /// throw inside the static initializer, and the first use of Config then fails with a
        /// TypeInitializationException.
        /// </summary>
        private static string Get(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}

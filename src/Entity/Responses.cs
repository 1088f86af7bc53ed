/*
 * Reply types for the trading platform's calls. Each one adds its own payload to the Code, Msg and
 * Success in ResponseBase, and the logout, file submission and registration check replies add
 * nothing.
 */
using System.Collections.Generic;

namespace GSignatureApplication.Entity
{
    /// <summary>
    /// 交易平台接口的通用返回
    /// </summary>
    public class ResponseBase
    {
        public int Code { get; set; }
        public string Msg { get; set; }
        public bool Success { get; set; }
    }

    public class GetPublicKeyReponse : ResponseBase
    {
        public string Public_Key { get; set; }
    }

    public class GetPrivateKeyResponse : ResponseBase
    {
        public string Data { get; set; }
    }

    public class CommonLoginResponse : ResponseBase
    {
        public string Token { get; set; }
    }

    public class CommonLogoutResponse : ResponseBase
    {
    }

    public class CALoginResponse : ResponseBase
    {
        public CALoginData Data { get; set; }
    }

    /// <summary>
    /// CA登录返回的账号，DES加密
    /// </summary>
    public class CALoginData
    {
        /// <summary>
        /// Both values stay as received. DesHelper.DecryptString turns each into plain text, or
        /// into null if it can't.
        /// </summary>
        public string LoginId { get; set; }
        public string PassWord { get; set; }
    }

    public class GetUnSignPdfListResponse : ResponseBase
    {
        public List<SignPdfInfo> Data { get; set; }
    }

    public class SubmitFileResponse : ResponseBase
    {
    }

    public class MCALoginCheckUserRegistedResponse : ResponseBase
    {
    }
}

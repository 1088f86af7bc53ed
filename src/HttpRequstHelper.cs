/*
 * Wraps the client's calls to the signing service over HttpWebRequest. The GET and POST helpers
 * check the machine's connection through wininet, send JSON or multipart bodies, log traffic when
 * debug logging is on, and return the body of a 200 response as a string. The login, key, logout,
 * file-list and upload methods build endpoint URLs from Config, call those helpers and deserialize
 * the JSON into response entities, storing tokens and decrypted credentials back into Config. One
 * static CookieContainer is attached to most requests. The Cookies property keeps the cookies of
 * the last successful JSON POST so the file-list request can send them again. QRPostParam carries
 * the headers of the signed multipart request and computes its HMAC-SM3 signature, which must be
 * in place before PostUrl(QRPostParam) sends it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Controls;
using GSignatureApplication.Entity;
using GSignatureApplication.Util;
using Newtonsoft.Json;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Macs;
using Org.BouncyCastle.Crypto.Parameters;

namespace GSignatureApplication
{
    /// <summary>
    /// Http请求帮助类
    /// </summary>
    public static class HttpRequstHelper
    {
        ///<summary>  
        ///  探测本地连接状态  
        ///</summary>  
        ///<returns></returns>  
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(int Description, int ReservedValue);
        /// <summary>
        /// Shared by every request that sets its CookieContainer to it, so cookies set by one
        /// response, such as a login, go out on later calls to the same host. Being static, it is
        /// shared across all threads for the life of the process.
        /// </summary>
        private static CookieContainer cookie = new CookieContainer();

        /// <summary>
        /// cookies设置及获取
        /// </summary>
        public static CookieCollection Cookies
        {
            // Holds the cookies of the most recent 200 response to PostUrl or PostUrlAsync. It
            // stays null until one of them succeeds, and PostFileListUrl enumerates it, so that
            // method needs such a call first.
            get;
            set;
        }
        /// <summary>
        /// cookies设置及获取
        /// </summary>
        public static CookieContainer Cookie
        {
            // Exposes the same container instance the requests use, so cookies added through it
            // are sent on later requests.
            get { return cookie; }
        }
       
        /// <summary>
        /// Get请求url
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetUrl(string url, string headData = "")
        {
            // GETs url with the shared cookies and returns the body of a 200 response. When
            // wininet reports no connection, it fails fast with NetworkException before any
            // request object is created.
            if (!InternetGetConnectedState(0, 0))
            {
                throw new NetworkException("网络异常，请检查！");
            }
           
            // Correlation key written into every log line of one call, made of the managed thread
            // id and a millisecond timestamp, such as "7-" followed by 17 digits.
            var transkey = string.Format("{0}-{1}", Thread.CurrentThread.ManagedThreadId, DateTime.Now.ToString("yyyyMMddHHmmssfff"));//线程编号.时间戳
            
            HttpWebRequest webrequest = WebRequest.Create(url) as HttpWebRequest;
            webrequest.Method = "GET";
            webrequest.ContentType = "application/json;charset=utf-8";
          
            webrequest.CookieContainer = cookie;
            // When headData is non-empty it goes out in the token header; an empty value sends no
            // token at all.
            if (!string.IsNullOrEmpty(headData))
            {
                webrequest.Headers.Add("token", headData);
            }
            // GetResponse runs outside the try below, so a WebException it raises reaches the
            // caller unwrapped, while anything thrown inside the try is wrapped.
            using (WebResponse response = webrequest.GetResponse())
            {
                try
                {
                    HttpStatusCode code = ((HttpWebResponse)response).StatusCode;

                    // Only a 200 yields the body; every other status that reaches this check is
                    // mapped to a specific exception.
                    if (code == System.Net.HttpStatusCode.OK)
                    {
                        using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                        {
                            ((HttpWebResponse)response).Cookies = cookie.GetCookies(response.ResponseUri);

                            string responsedata = sr.ReadToEnd();
                            LogWrite(string.Format("WebRequest[{0}:{1}]响应数据：{2}", transkey, url, responsedata));
                            return responsedata;
                        }
                    }
                    else if (code == System.Net.HttpStatusCode.BadRequest)
                    {
                        // A parameter-validation failure surfaces as InvalidDataException; the
                        // other statuses become HttpException.
                        throw new InvalidDataException("参数校验错误");
                    }
                    else if (code == System.Net.HttpStatusCode.NotFound)
                    {
                        throw new HttpException("找不到资源");

                    }
                    else if (code == System.Net.HttpStatusCode.Conflict)
                    {
                        throw new HttpException("没有权限");
                    }
                    else if (code == System.Net.HttpStatusCode.InternalServerError)
                    {
                        throw new HttpException("服务器内部错误");
                    }
                    else
                    {
                        throw new HttpException("请求失败");
                    }
                }
                catch (System.Exception ex)
                {
                    // Every exception from the try, including the mapped ones above, is rethrown
                    // wrapped, so callers see the mapped message only as InnerException.
                    throw new System.Exception("请求服务发生异常：", ex);
                }
            }
           
        }

        /// <summary>
        /// Sends the signed multipart request described by postParam to Config.ServiceUrl and
        /// returns the response body. Unlike the other helpers, it skips the connection check,
        /// attaches no cookie container and maps no status codes. The header values it sends must
        /// be the same ones getSignature signed.
        /// </summary>
        public static string PostUrl(QRPostParam postParam)
        {
            var transkey = string.Format("{0}-{1}", Thread.CurrentThread.ManagedThreadId, DateTime.Now.ToString("yyyyMMddHHmmssfff"));//线程编号.时间戳
            HttpWebRequest webrequest = WebRequest.Create(Config.ServiceUrl) as HttpWebRequest;
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("businessData", postParam.businessData);
            // The boundary is a run of dashes plus the current tick count in hex, so it changes on
            // each call; a tick count of 255, for instance, would end it with "ff".
            string boundary = "---------------" + DateTime.Now.Ticks.ToString("x");
            webrequest.Method = "post";

            // These headers carry the same fields that getSignatureListStr joins, plus
            // TradingSystemCode from Config. Version is read from app settings through
            // QRPostParam.
            webrequest.Headers.Add("ServiceCode", postParam.serviceCode);
            webrequest.Headers.Add("FeatureCode", postParam.featureCode);
            webrequest.Headers.Add("Version", postParam.version);
            webrequest.Headers.Add("Authorization", postParam.authorization);
            webrequest.Headers.Add("Timestamp", postParam.timestamp);
            webrequest.Headers.Add("Nonce", postParam.nonce);
            webrequest.Headers.Add("TradingSystemCode", Config.TradingSystemCode);
            webrequest.Headers.Add("Signature", postParam.signature);

            webrequest.ContentType = "multipart/form-data; boundary=" + boundary;

            // Each part opens with "--boundary" and the body ends with "--boundary--", each line
            // ending in CRLF, as multipart/form-data requires.
            byte[] itemBoundaryBytes = System.Text.Encoding.ASCII.GetBytes("--" + boundary + "\r\n");
            byte[] endBoundaryBytes = System.Text.Encoding.ASCII.GetBytes("--" + boundary + "--\r\n");
            try
            {

                using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                {
                    string formdataTemplate = "Content-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}\r\n";

                    // parameters only holds businessData, so the body is one part: the opening
                    // boundary, its Content-Disposition line, a blank line, the UTF-8 value, and
                    // then the closing boundary.
                    foreach (string key in parameters.Keys)
                    {
                        byte[] formitembytes = System.Text.Encoding.UTF8.GetBytes(string.Format(formdataTemplate, key, parameters[key]));
                        stream.Write(itemBoundaryBytes, 0, itemBoundaryBytes.Length);
                        stream.Write(formitembytes, 0, formitembytes.Length);
                    }

                    stream.Write(endBoundaryBytes, 0, endBoundaryBytes.Length);

                    // The body is built in memory first so that ContentLength can be set before
                    // GetRequestStream is called.
                    webrequest.ContentLength = stream.Length;
                    // Rewinds the stream so that its bytes can be read back into a buffer of
                    // exactly stream.Length bytes.
                    stream.Position = 0;
                    byte[] tempBuffer = new byte[stream.Length];
                    stream.Read(tempBuffer, 0, tempBuffer.Length);

                    using (System.IO.Stream requestStream = webrequest.GetRequestStream())
                    {
                        requestStream.Write(tempBuffer, 0, tempBuffer.Length);
                        // The response is requested only after the whole body is written, and it
                        // is read as UTF-8.
                        using (WebResponse response = webrequest.GetResponse())
                        {
                            using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                            {
                                string responsedata = sr.ReadToEnd();
                                LogWrite(string.Format("WebRequest[{0}:{1}]响应数据：{2}", transkey, Config.ServiceUrl, responsedata));
                                return responsedata;
                            }
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                //错误处理
                throw ex;
            }
        }

        /// <summary>
        /// 向指定地址发送POST请求(非异步)
        /// </summary>
        /// <param name="uri">url地址</param>
        /// <param name="postData">post数据</param>
        /// <returns>Json数据</returns>
        public static string PostUrl(string url, string postData, string headData = "", string contentType = "", bool updCookic = false)
        {
            // Posts postData as a UTF-8 body to url and returns the body of a 200 response. The
            // content type is JSON unless contentType overrides it, and headData, when set, goes
            // in the token header. Like GetUrl, it first checks the connection through wininet.
            if (!InternetGetConnectedState(0, 0))
            {
                throw new NetworkException("网络异常，请检查！");
            }
          
            var transkey = string.Format("{0}-{1}", Thread.CurrentThread.ManagedThreadId, DateTime.Now.ToString("yyyyMMddHHmmssfff"));//线程编号.时间戳
           
            HttpWebRequest webrequest = WebRequest.Create(url) as HttpWebRequest;
            webrequest.Method = "post";
            // Config.RequestTimeOut is taken in seconds, so a value of 30 becomes a Timeout of
            // 30000 ms.
            webrequest.Timeout = Config.RequestTimeOut * 1000;
            webrequest.ContentType = "application/json;charset=utf-8";
            if (!string.IsNullOrEmpty(contentType))
            {
                webrequest.ContentType = contentType;
            }
            webrequest.CookieContainer = cookie;
            if (!string.IsNullOrEmpty(headData))
            {
                webrequest.Headers.Add("token", headData);
            }

            // ContentLength is the UTF-8 byte count, not the character count: "测试" is 2 characters
            // but 6 bytes.
            byte[] postdatabyte = System.Text.Encoding.UTF8.GetBytes(postData);
            webrequest.ContentLength = postdatabyte.Length;

            Stream stream;
            stream = webrequest.GetRequestStream();

            // The request body is logged before it is written, so it appears in the debug log even
            // if the write or the response fails.
            LogWrite(string.Format("WebRequest[{0}:{1}]请求数据：{2}", transkey, url, postData));
            stream.Write(postdatabyte, 0, postdatabyte.Length);
            // Closing the request stream completes the body before GetResponse is called.
            stream.Close();

            using (var response = webrequest.GetResponse())
            {
                try
                {
                    HttpStatusCode code = ((HttpWebResponse)response).StatusCode;

                    if (code == System.Net.HttpStatusCode.OK)
                    {
                        using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                        {
                            // Replaces, rather than merges, the Cookies property with this
                            // response's cookies; PostFileListUrl sends them later.
                            Cookies = ((HttpWebResponse)response).Cookies;
                            string responsedata = sr.ReadToEnd();
                            LogWrite(string.Format("WebRequest[{0}:{1}]响应数据：{2}", transkey, url, responsedata));
                            return responsedata;
                        }
                    }
                    else if (code == System.Net.HttpStatusCode.BadRequest)
                    {
                        throw new InvalidDataException("参数校验错误");
                    }
                    else if (code == System.Net.HttpStatusCode.NotFound)
                    {
                        throw new HttpException("找不到资源");

                    }
                    else if (code == System.Net.HttpStatusCode.Conflict)
                    {
                        throw new HttpException("没有权限");
                    }
                    else if (code == System.Net.HttpStatusCode.InternalServerError)
                    {
                        throw new HttpException("服务器内部错误");
                    }
                    else
                    {
                        throw new HttpException("请求失败");
                    }
                }
                catch (System.Exception ex)
                {
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Awaitable form of the JSON PostUrl, with the same connection check, body, logging,
        /// cookie update and status mapping. The request stream and the response are obtained with
        /// await; the stream write and the body read run synchronously on the continuation.
        /// </summary>
        public static async Task<string> PostUrlAsync(string url, string postData, string headData = "", string contentType = "", bool updCookic = false)
        {
            if (!InternetGetConnectedState(0, 0))
            {
                throw new NetworkException("网络异常，请检查！");
            }

            // The key is taken before any await, so the thread id is that of the calling thread.
            var transkey = string.Format("{0}-{1}", Thread.CurrentThread.ManagedThreadId, DateTime.Now.ToString("yyyyMMddHHmmssfff"));//线程编号.时间戳

            HttpWebRequest webrequest = WebRequest.Create(url) as HttpWebRequest;
            webrequest.Method = "post";
            webrequest.ContentType = "application/json;charset=utf-8";
            if (!string.IsNullOrEmpty(contentType))
            {
                webrequest.ContentType = contentType;
            }
            webrequest.CookieContainer = cookie;
            if (!string.IsNullOrEmpty(headData))
            {
                webrequest.Headers.Add("token", headData);
            }

            byte[] postdatabyte = System.Text.Encoding.UTF8.GetBytes(postData);
            webrequest.ContentLength = postdatabyte.Length;

            Stream stream;
            stream = await webrequest.GetRequestStreamAsync();
            LogWrite(string.Format("WebRequest[{0}:{1}]请求数据：{2}", transkey, url, postData));
            stream.Write(postdatabyte, 0, postdatabyte.Length);
            stream.Close();

            using (WebResponse response = await webrequest.GetResponseAsync())
            {
                try
                {
                    HttpStatusCode code = ((HttpWebResponse)response).StatusCode;

                    if (code == System.Net.HttpStatusCode.OK)
                    {
                        using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                        {
                            // As in PostUrl, a 200 response overwrites Cookies for later use by
                            // PostFileListUrl.
                            Cookies = ((HttpWebResponse)response).Cookies;
                            string responsedata = sr.ReadToEnd();
                            LogWrite(string.Format("WebRequest[{0}:{1}]响应数据：{2}", transkey, url, responsedata));
                            return responsedata;
                        }
                    }
                    else if (code == System.Net.HttpStatusCode.BadRequest)
                    {
                        throw new InvalidDataException("参数校验错误");
                    }
                    else if (code == System.Net.HttpStatusCode.NotFound)
                    {
                        throw new HttpException("找不到资源");

                    }
                    else if (code == System.Net.HttpStatusCode.Conflict)
                    {
                        throw new HttpException("没有权限");
                    }
                    else if (code == System.Net.HttpStatusCode.InternalServerError)
                    {
                        throw new HttpException("服务器内部错误");
                    }
                    else
                    {
                        throw new HttpException("请求失败");
                    }
                }
                catch (System.Exception ex)
                {
                    throw ex;
                }
            }
        }
        /// <summary>
        /// 日志打印方法
        /// </summary>
        /// <param name="msg">日志文件信息</param>
        static void LogWrite(string msg)
        {
            // Request and response bodies are logged only when Config.IsDebug is set. The direct
            // LoggingService.WriteLog calls in the login and list methods are not gated by this
            // flag.
            if (Config.IsDebug)
            {
                LoggingService.WriteLog(msg);
            }
        }
        /// <summary>
        /// 获取公钥
        /// </summary>
        /// <returns></returns>
        public static string GetPublicKey()
        {
            // Fetches the RSA public key with a GET to gcm/commonlogin/getPublicKey. The path is
            // appended straight after Config.BaseUrl, so BaseUrl needs a trailing "/".
            string urlPre = Config.BaseUrl;
            GetPublicKeyReponse res = JsonConvert.DeserializeObject<GetPublicKeyReponse>(GetUrl(string.Format("{0}gcm/commonlogin/getPublicKey", urlPre), ""));

            // Returns null when the body deserializes to null, and Public_Key otherwise.
            return res != null ? res.Public_Key : null;

        }
        /// <summary>
        /// 获取私钥
        /// </summary>
        /// <returns></returns>
        public static string GetPrivateKey()
        {
            // Returns Data only when Code is 0. Any other code, or a null deserialization, gives
            // null, while network and HTTP failures still throw from GetUrl.
            GetPrivateKeyResponse res = JsonConvert.DeserializeObject<GetPrivateKeyResponse>(GetUrl(string.Format("{0}gfm/ca-login/getPrivateKey", Config.BaseUrl), ""));
            if (res != null && res.Code == 0)
            {
                return res.Data;
            }
            else
            {
                return null;
            }

        }
        /// <summary>
        /// 退出登录
        /// </summary>
        /// <returns></returns>
        public static Boolean LoginOut()
        {
            // Returns true only for Code 0. It does not clear Config.Token or the shared cookies.
            CommonLogoutResponse res = JsonConvert.DeserializeObject<CommonLogoutResponse>(GetUrl(string.Format("{0}gcm/commonlogin/loginOut", Config.BaseUrl), ""));
            if (res != null && res.Code == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
            
        }
        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="name"></param>
        /// <param name="pwd"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool ToLogin(string name, string pwd, out string msg)
        {
            // An empty name or password throws before any network call. The login then takes two
            // requests: one fetches the public key, and the other posts the RSA-encrypted
            // password.
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(pwd))
            {
                throw new System.ArgumentNullException();
            }
            LoggingService.WriteLog(string.Format("tologin:{0}", name));
            string getPublicKey = GetPublicKey();
            //加密参数密码

            string encryptPwd = RSAHelper.RSAEncrypt(getPublicKey, pwd);
            if (encryptPwd == null)
            {
                throw new System.Exception("加密信息失败");
            }
            // The JSON body is assembled by hand as {"username":"…","password":"…"}, and only the
            // password is encrypted.
            string arg = string.Format("\"username\":\"{0}\",\"password\":\"{1}\"", name, encryptPwd);
            // PostUrl runs with its default arguments: JSON content type and no token header. The
            // response cookies become Cookies, which later file-list calls send.
            string result = PostUrl(string.Format("{0}gcm/commonlogin/toLogin", Config.BaseUrl), "{" + arg + "}");
            CommonLoginResponse res = JsonConvert.DeserializeObject<CommonLoginResponse>(result);
            if (res != null && res.Code == 0)
            {
                LoggingService.WriteLog("gcm/commonlogin/toLogin success");
                // On Code 0, the token and user name are stored in Config for later calls, and msg
                // carries the server's message.
                Config.Token = res.Token;
                Config.UserName = name;
                msg = res.Msg;
                return true;
            }
            LoggingService.WriteLog("gcm/commonlogin/toLogin fail");
            // A null response leaves msg null and returns false.
            msg = res?.Msg;
            return false;
        }
        /// <summary>
        /// 员工管理
        /// </summary>
        /// <param name="webBrowser"></param>
        /// <param name="baseUrl"></param>
        /// <param name="name"></param>
        /// <param name="pwd"></param>
        internal static void UserMgr(WebBrowser webBrowser, string baseUrl, string name, string pwd)
        {
             // Opens the employee route of the web app, passing name and pwd in single quotes as
             // query parameters after the "#", then refreshes the browser.
             string url = string.Format("{0}#/Enterprise/employee?userName='{1}'&password='{2}'",baseUrl, name, pwd);
            webBrowser.Navigate(url);
            webBrowser.Refresh();
        }
        /// <summary>
        /// 旧模式，现已废弃。用户使用CA登录服务
        /// </summary>
        /// <param name="certSN"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool ToCALogin(string certSN, out string msg)
        {
            try
            {
                // Empty certSN throws inside the try, so the catch below turns it into a false
                // return with the message.
                if (string.IsNullOrEmpty(certSN))
                {
                    throw new System.ArgumentNullException("锁信息不能为空！");
                }
                // The credentials are cleared first, so any failure below leaves Config.UserName
                // and Config.UserPWD empty.
                Config.UserName = string.Empty;
                Config.UserPWD = string.Empty;
                LoggingService.WriteLog("ca-login start, certSN munber:" + certSN);
                // certSN is placed as is into the caNum query parameter of a GET request.
                var url = string.Format("{0}gcm/ca-login/login?caNum={1}", Config.BaseUrl, certSN);
                LoggingService.WriteLog(string.Format(
                    "ca-login content:{0}",
                    url));
                string result = GetUrl(url);
                var res = JsonConvert.DeserializeObject<CALoginResponse>(result);
                // A response with Success false returns its message at once; only Code 0 goes on
                // to decryption.
                if (res != null && !res.Success)
                {
                    msg = res.Msg;
                    return false;
                }
                if (res != null && res.Code == 0)
                {
                    // LoginId and PassWord arrive encrypted and are decrypted with DesHelper. A
                    // null result from either throws, which the catch turns into a false return
                    // with that message.
                    var loginId = res.Data.LoginId;
                    var pwd = res.Data.PassWord;
                    LoggingService.WriteLog("DesHelper-1");
                    var username = DesHelper.DecryptString(loginId);
                    LoggingService.WriteLog("DesHelper-2");
                    if (username == null)
                    {
                        throw new System.Exception("解密用户信息失败");
                    }
                    var userpwd = DesHelper.DecryptString(pwd);
                    if (userpwd == null)
                    {
                        throw new System.Exception("解密用户信息失败");
                    }
                    Config.UserName = username;
                    Config.UserPWD = userpwd;
                    LoggingService.WriteLog("username " + username);
                    msg = res.Msg;
                    return true;
                }
                // Reached when the response is not marked unsuccessful but Code is not 0. A null
                // response throws NullReferenceException here, which the catch also converts to
                // false.
                msg = res.Msg;
                LoggingService.WriteLog("-");
                LoggingService.WriteLog(string.Format("ToCALogin:{0}", msg));
                return false;
            }
            catch (System.Exception ex)
            {
                // Every failure ends here, including network errors from GetUrl: msg gets the
                // exception message and the method returns false instead of throwing.
                msg = ex.Message;
                LoggingService.WriteLog(string.Format("ToCALogin:{0} ,StackTrace:{1}", msg , ex.StackTrace));
                return false;
            }
        }
        /// <summary>
        /// 通过CA登录服务进入项目平台
        /// </summary>
        /// <param name="loginInfo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool ToMCALogin(string loginInfo, out string msg)
        {
            try
            {
                // loginInfo is posted as the raw request body, so it must already be the JSON the
                // appLogin endpoint expects. Empty input throws and is caught below, which returns
                // false.
                if (string.IsNullOrEmpty(loginInfo))
                {
                    throw new System.ArgumentNullException("主体信息不能为空！");
                }
                // As in ToCALogin, the credentials are cleared first so that any failure leaves
                // them empty.
                Config.UserName = string.Empty;
                Config.UserPWD = string.Empty;
                LoggingService.WriteLog(string.Format("ca-login start, loginInfo {0}", loginInfo));

                var url = Config.BaseUrl;
                // When Config.IsDevDebug is set, the login goes to TestBaseUrlForLocalCALogin
                // instead of BaseUrl, and Config.UrlPathCALoginAppLogin is appended directly to
                // that URL.
                if (Config.IsDevDebug)
                {
                    url = Config.TestBaseUrlForLocalCALogin; 
                }
                var command = $"{url}{Config.UrlPathCALoginAppLogin}";

                LoggingService.WriteLog(string.Format(
                    "ca-login/appLogin  url:{0} loginInfo: {1}",url,
                    loginInfo));
                string result = PostUrl(command, loginInfo);
                LoggingService.WriteLog(string.Format(
                    "ca-login/appLogin:url:{0} response received", url));
                var res = JsonConvert.DeserializeObject<CALoginResponse>(result);
                if (res != null && !res.Success)
                {
                    msg = res.Msg;
                    return false;
                }
                // Unlike ToCALogin, success here is decided by Success alone, not by Code.
                if (res != null && res.Success)
                {
                    var loginId = res.Data.LoginId;
                    var pwd = res.Data.PassWord;
                    LoggingService.WriteLog("ca-login/appLogin: DesHelper-1");
                    var username = DesHelper.DecryptString(loginId);
                    LoggingService.WriteLog("ca-login/appLogin: DesHelper-2");
                    if (username == null)
                    {
                        throw new System.Exception("解密用户信息失败");
                    }
                    var userpwd = DesHelper.DecryptString(pwd);
                    if (userpwd == null)
                    {
                        throw new System.Exception("解密用户信息失败");
                    }
                    Config.UserName = username;
                    Config.UserPWD = userpwd;
                    LoggingService.WriteLog(string.Format("ca-login/appLogin:username {0}", username));
                    msg = res.Msg;
                    return true;
                }
                // Only reached when res is null, since both checks above cover any non-null
                // response. res.Msg then throws NullReferenceException, and the catch returns
                // false with that message.
                msg = res.Msg;
                LoggingService.WriteLog("-");
                LoggingService.WriteLog(string.Format("ToCALogin:{0}", msg));
                return false;
            }
            catch (System.Exception ex)
            {
                msg = ex.Message;
                LoggingService.WriteLog(string.Format("ToCALogin:{0} \r\n {1}", msg, ex.StackTrace));

                return false;
            }
        }

        /// <summary>
        /// 获取待签文件列表
        /// </summary>
        /// <param name="pdfName"></param>
        /// <param name="tenderProjectName"></param>
        /// <param name="tenderProjectCode"></param>
        /// <param name="pdfType"></param>
        /// <returns></returns>
        public static List<SignPdfInfo> GetUnSignPdfInfoList(string pdfName,
             string tenderProjectName,
             string tenderProjectCode,
             string pdfType)
        {
            // Each filter value passes through JsonConvert.ToString, which quotes and escapes it,
            // so a name such as Ab"c is written as "Ab\"c" and the JSON stays valid.
            string arg = string.Format("\"pdfName\":{0},\"tenderProjectName\":{1},\"tenderProjectCode\":{2},\"pdfType\":{3}", JsonConvert.ToString(pdfName), JsonConvert.ToString(tenderProjectName),
                JsonConvert.ToString(tenderProjectCode), JsonConvert.ToString(pdfType));
            LoggingService.WriteLog("获取待签文件参数列表:" + arg);
            // Uses PostFileListUrl rather than PostUrl, so the request carries the cookies saved
            // in Cookies. A prior successful PostUrl call, such as the login, must have set them.
            string result = PostFileListUrl(string.Format("{0}gcm/mststs_api/pdf-conversion-info/unAllSignPdfInfoList/v1", Config.BaseUrl), "{" + arg + "}");
            LoggingService.WriteLog("获取待签文件参数列表返回值:" + result);
            GetUnSignPdfListResponse res = JsonConvert.DeserializeObject<GetUnSignPdfListResponse>(result);
            if (res != null && res.Code == 0)
            {
                List<SignPdfInfo> data = new List<SignPdfInfo>();
                // Code 0 with no items returns null rather than an empty list, so callers must
                // check for null.
                if (res.Data == null || res.Data.Count == 0)
                {
                    return null;
                }
                foreach (var item in res.Data)
                {
                    data.Add(new SignPdfInfo()
                    {
                        pdfId = item.pdfId,
                        savePath = item.savePath,
                        pdfName = item.pdfName,
                        hostId = item.hostId,
                        convertDate = item.convertDate,
                        pdfType = item.pdfType,
                        projectCode = item.projectCode,
                        projectName = item.projectName,
                        validateCode = item.validateCode,
                        enterpriseId = item.enterpriseId,
                        enterpriseName = item.enterpriseName,
                        operatorId = item.operatorId,
                        operatorName = item.operatorName,
                        signDate = item.signDate,
                        signStatus = item.signStatus,
                        downloadUrl = item.downloadUrl,
                        attachId = item.attachId,
                        dynamicSign = item.dynamicSign,
                        winnerName = item.winnerName
                    });
                }

                // Items are ordered by convertDate descending and then numbered from 1. Three
                // items give No 1, 2 and 3 in that order, and the item with the greatest
                // convertDate gets 1.
                data = data.OrderByDescending(x => x.convertDate).ToList();
                int i = 1;
                data.ForEach(x => x.No = i++);
                return data;
            }
            else if (res != null && res.Code == 500)
            {
                // Code 500 throws a server-error exception; any other non-zero code, or a null
                // response, throws an unknown-error exception.
                throw new System.Exception("服务器异常(500)");
            }
            else
            {
                throw new System.Exception("未知异常");
            }
        }
        /// <summary>
        /// 向指定地址发送POST请求(非异步)
        /// </summary>
        /// <param name="uri">url地址</param>
        /// <param name="postData">post数据</param>
        /// <returns>Json数据</returns>
        private static string PostFileListUrl(string url, string postData)
        {
            // Sends a JSON POST like PostUrl, but with keep-alive, the default Windows credentials
            // and the saved Cookies added to the shared container. It sends no token header and
            // does not update Cookies from the response.
            if (!InternetGetConnectedState(0, 0))
            {
                throw new NetworkException("网络异常，请检查！");
            }

            var transkey = string.Format("{0}-{1}", Thread.CurrentThread.ManagedThreadId, DateTime.Now.ToString("yyyyMMddHHmmssfff"));//线程编号.时间戳

            HttpWebRequest webrequest = WebRequest.Create(url) as HttpWebRequest;
            webrequest.Method = "post";
            webrequest.ContentType = "application/json;charset=utf-8";
            webrequest.KeepAlive = true;
            webrequest.Credentials = CredentialCache.DefaultCredentials;
            webrequest.CookieContainer = cookie;
            // The loop variable shadows the static field, and each cookie goes into the shared
            // static container that CookieContainer was just set to. Enumerating a null Cookies
            // throws NullReferenceException.
            foreach (System.Net.Cookie cookie in Cookies)
            {
                webrequest.CookieContainer.Add(cookie);
            }
            byte[] postdatabyte = System.Text.Encoding.UTF8.GetBytes(postData);
            webrequest.ContentLength = postdatabyte.Length;
            Stream stream;
            stream = webrequest.GetRequestStream();
            LogWrite(string.Format("WebRequest[{0}:{1}]请求数据：{2}", transkey, url, postData));
            stream.Write(postdatabyte, 0, postdatabyte.Length);
            stream.Close();

            using (var response = webrequest.GetResponse())
            {
                try
                {
                    HttpStatusCode code = ((HttpWebResponse)response).StatusCode;

                    if (code == System.Net.HttpStatusCode.OK)
                    {
                        using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                        {

                            string responsedata = sr.ReadToEnd();
                            LogWrite(string.Format("WebRequest[{0}:{1}]响应数据：{2}", transkey, url, responsedata));
                            return responsedata;
                        }
                    }
                    else if (code == System.Net.HttpStatusCode.BadRequest)
                    {
                        throw new InvalidDataException("参数校验错误");
                    }
                    else if (code == System.Net.HttpStatusCode.NotFound)
                    {
                        throw new HttpException("找不到资源");

                    }
                    else if (code == System.Net.HttpStatusCode.Conflict)
                    {
                        throw new HttpException("没有权限");
                    }
                    else if (code == System.Net.HttpStatusCode.InternalServerError)
                    {
                        throw new HttpException("服务器内部错误");
                    }
                    else
                    {
                        throw new HttpException("请求失败");
                    }
                }
                catch (System.Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 提交文件到电子签章服务平台
        /// </summary>
        /// <param name="pdfInfo"></param>
        /// <returns></returns>
        public static bool SubmitFile(SignPdfInfo pdfInfo)
        {
            try
            {
                // Requires a non-empty downloadUrl and an existing file at savePath. Otherwise the
                // ArgumentException is wrapped by the catch below, like every other failure.
                if (string.IsNullOrEmpty(pdfInfo.downloadUrl) || !File.Exists(pdfInfo.savePath))
                {
                    throw new System.ArgumentException("上传文件不能为空！请检查是否下载成功！");
                }
                NameValueCollection nc = new NameValueCollection();
                // These are the form fields sent with the upload: the local path, pdfId, and a
                // file name made of pdfName plus the extension of savePath. For example,
                // "contract" with "C:\tmp\x.pdf" gives "contract.pdf".
                nc.Add("file", pdfInfo.savePath);
                nc.Add("pdfId", pdfInfo.pdfId);
                nc.Add("fileName", pdfInfo.pdfName + Path.GetExtension(pdfInfo.savePath));
                // FileHelper.HttpUploadFile receives the submitFile URL, the file path and these
                // fields, and its string result is parsed as SubmitFileResponse.
                string resultStr = FileHelper.HttpUploadFile(string.Format("{0}gcm/mststs_api/pdf-conversion-info/submitFile", Config.BaseUrl), pdfInfo.savePath, nc);
                LogWrite(string.Format("提交文件提交地址-路径：${0}gcm/mststs_api/pdf-conversion-info/submitFile ----", Config.BaseUrl) + pdfInfo.savePath);
                SubmitFileResponse res = JsonConvert.DeserializeObject<SubmitFileResponse>(resultStr);
                LogWrite(string.Format("提交文件返回数据：{0}", resultStr));
                // Code 0 is success. Any other code throws with the server's message, a null
                // response throws NullReferenceException, and both are wrapped below.
                if (res != null && res.Code == 0)
                {
                    return true;
                }
                else
                {
                    throw new System.Exception(res.Msg);
                }
            }
            catch (System.Exception ex)
            {
                // Callers get a plain Exception whose message is the upload-failure prefix
                // followed by the original message. The original exception is not kept as
                // InnerException.
                throw new System.Exception("上传失败：" + ex.Message);
            }


        }
    }
    /// <summary>
    ///网络错误异常
    /// </summary>
    public class NetworkException : ApplicationException
    {
        /// <summary>
        /// Holds the message passed to the constructor and is returned by GetError; it stays null
        /// when the parameterless constructor is used.
        /// </summary>
        private string error;
        /// <summary>
        /// Stores the inner exception a second time, alongside the one the base class keeps.
        /// </summary>
        private System.Exception innerException;

        public NetworkException()
            : base()
        {
        }
        public NetworkException(string msg)
            : base(msg)
        {
            this.error = msg;
        }
        public NetworkException(string msg, System.Exception innerException)
            : base(msg, innerException)
        {
            this.innerException = innerException;
            this.error = msg;
        }

        /// <summary>
        /// Returns the message stored by the constructor, the same text as Message when one was
        /// given.
        /// </summary>
        public string GetError()
        {
            return this.error;
        }
    }


    /// <summary>
    /// Holds the per-request fields of the signed multipart call, with helpers that fill them.
    /// getSignature reads the other fields, so they must be set before calling it, and its result
    /// then goes into signature before PostUrl sends the request.
    /// </summary>
    public class QRPostParam
    {
        public string version
        {
            // Read from appSettings on every access rather than stored;
            // ConfigurationManager.AppSettings gives null for a missing key.
            get { return ConfigurationManager.AppSettings["version"]; }
        }

        public string signatureSecret
        {
            // The HMAC key used by getSignature, also read from appSettings on every access.
            get { return ConfigurationManager.AppSettings["signatureSecret"]; }
        }
        public string serviceCode { get; set; }
        public string featureCode { get; set; }
        public string nonce { get; set; }
        public string authorization { get; set; }
        public string timestamp { get; set; }
        public string signature { get; set; }
        public string businessData { get; set; }


        public long ConvertDataTimeToLong(DateTime dt)
        {
            // Converts a local DateTime into whole seconds since the Unix epoch. dtStart is that
            // epoch in local time, so subtracting it from a local dt gives elapsed ticks.
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            TimeSpan toNow = dt.Subtract(dtStart);
            long timeStamp = toNow.Ticks;
            // Dropping the last four digits divides the tick count by 10,000, which turns ticks
            // into milliseconds; the division by 1000 then gives seconds. For example, 15,000,000
            // ticks (1.5 s) becomes "1500" and then 1. A tick count under five digits throws,
            // either from Substring or from parsing an empty string.
            timeStamp = long.Parse(timeStamp.ToString().Substring(0, timeStamp.ToString().Length - 4));
            return timeStamp / 1000;
        }
        /// <summary>
        /// Resets only the settable fields; version and signatureSecret come from configuration and
        /// are unaffected.
        /// </summary>
        public void clearData()
        {
            serviceCode = string.Empty;
            featureCode = string.Empty;
            nonce = string.Empty;
            authorization = string.Empty;
            timestamp = string.Empty;
            signature = string.Empty;
            businessData = string.Empty;
        }
        /// <summary>
        /// Builds a one-pair JSON object without escaping: ("pdfId", "42") gives {"pdfId":"42"}. If
        /// either argument is null or empty, the result is empty, and getSignatureListStr then
        /// leaves businessData out of the signed string.
        /// </summary>
        public string getBusinessData(string Akey, string AValue)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(Akey) && !string.IsNullOrEmpty(AValue))
            {
                result = "{\"" + Akey + "\":\"" + AValue + "\"}";
            }
            return result;
        }

        /// <summary>
        /// Builds an HTTP Basic value: "a" and "b" give "a:b", which is "YTpi" in Base64, so the
        /// result is "Basic YTpi".
        /// </summary>
        public string getAuthorization(string AClientId, string AClientSecret)
        {
           
            string tmpStr = AClientId + ":" + AClientSecret;

            byte[] bytes = Encoding.UTF8.GetBytes(tmpStr);
            return "Basic " + Convert.ToBase64String(bytes);
        }


        /// <summary>
        /// Builds the string to be signed as "name=value" pairs in a fixed order, joined by commas,
        /// for example "Authorization=A,FeatureCode=F,Nonce=N,ServiceCode=S,Timestamp=T,Version=V".
        /// ",businessData=…" is appended only when businessData is non-empty. Changing the names or
        /// the order changes every signature.
        /// </summary>
        private string getSignatureListStr()
        {
            var list = new List<string>
            {
                "Authorization=" + authorization,
                "FeatureCode=" + featureCode,
                "Nonce=" + nonce,
                "ServiceCode="+serviceCode,
                "Timestamp="+timestamp,
                "Version="+version,
            };
            if (!string.IsNullOrEmpty(businessData))
            {
                list.Add("businessData=" + businessData);
            }
            return string.Join(",", list);
        }


        /// <summary>
        /// Computes an HMAC using BouncyCastle's SM3 digest, with both key and message encoded as
        /// UTF-8. SM3 yields 32 bytes, so the result is 64 uppercase hex characters.
        /// </summary>
        public string HMAC_SM3(string key, string msg)
        {
            byte[] msgBytes = Encoding.UTF8.GetBytes(msg);
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            var hmac = new HMac(new SM3Digest());
            hmac.Init(new KeyParameter(keyBytes));
            hmac.BlockUpdate(msgBytes, 0, msgBytes.Length);
            byte[] doFinal = new byte[hmac.GetMacSize()];
            hmac.DoFinal(doFinal, 0);
            return string.Concat(doFinal.Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// The salt is the first three characters of timestamp followed by the first three of
        /// nonce, so "123456" and "abcdef" give "123abc". It is empty if either value is empty, and
        /// a value shorter than three characters throws ArgumentOutOfRangeException.
        /// </summary>
        private string getSalt()
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(timestamp) && !string.IsNullOrEmpty(nonce))
            {
                result = timestamp.Substring(0, 3) + nonce.Substring(0, 3);
            }
            return result;
        }


        /// <summary>
        /// Appends the salt to the parameter string with no separator and signs the result using
        /// signatureSecret as the HMAC key. Nothing is stored here, so the caller must assign the
        /// result to signature.
        /// </summary>
        public string getSignature()
        {
            var parmsStr = getSignatureListStr();
            //toSaltSecurity
            var salt = getSalt();
            //signature
            var jmSecret = parmsStr + salt;
            var signature = HMAC_SM3(signatureSecret, jmSecret);
            return signature;
        }

    }
}

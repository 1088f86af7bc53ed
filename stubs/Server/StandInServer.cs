// Stand-in for the servers the client talks to, on one HttpListener: the trading platform
// (platform/, sessions by cookie, attachments under platform/attach/), the mobile-CA service
// (mca/gateway, with mca/scan standing in for the phone app that confirms a QR code), the
// registration site (jsgc/), the user page (usermgr/) and the app download page (app/).
// Its companies, accounts, key serials, mobile-CA holders and files to seal come from data.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Macs;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using QRCoder;

namespace StandIn
{
    public class StandInServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly object gate = new object();
        private readonly Data data;
        private readonly string pdfPath;
        private readonly string submittedFolder = Path.Combine(Path.GetTempPath(), "standin-submitted-" + Guid.NewGuid().ToString("N"));
        private readonly AsymmetricCipherKeyPair rsa;
        private readonly Dictionary<string, Account> sessions = new Dictionary<string, Account>();
        // tid -> the holder who confirmed the QR code on the phone, null until then
        private readonly Dictionary<string, Holder> scans = new Dictionary<string, Holder>();
        private readonly HashSet<string> submitted = new HashSet<string>();

        public StandInServer(string prefix, string dataFile)
        {
            Prefix = prefix;
            data = JsonConvert.DeserializeObject<Data>(File.ReadAllText(dataFile));
            pdfPath = Path.Combine(Path.GetDirectoryName(dataFile), data.pdf);
            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            rsa = generator.GenerateKeyPair();
        }

        public string Prefix { get; }

        public void Start()
        {
            listener.Prefixes.Add(Prefix);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (HttpListenerException) { return; }
                    catch (ObjectDisposedException) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Handle(context));
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Handle(HttpListenerContext context)
        {
            Reply reply;
            try
            {
                var body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                lock (gate)
                {
                    reply = Route(context.Request, body.ToArray());
                }
            }
            catch (Exception ex)
            {
                reply = new Reply { Status = 500, Type = "text/plain; charset=utf-8", Body = Encoding.UTF8.GetBytes(ex.Message) };
            }
            var response = context.Response;
            response.StatusCode = reply.Status;
            response.ContentType = reply.Type;
            if (reply.Cookie != null)
            {
                response.AppendHeader("Set-Cookie", reply.Cookie);
            }
            response.ContentLength64 = reply.Body.Length;
            response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
            response.Close();
        }

        private Reply Route(HttpListenerRequest request, byte[] body)
        {
            var query = request.QueryString;
            string text = Encoding.UTF8.GetString(body);
            string session = request.Cookies["SESSION"]?.Value ?? "";
            Account account;
            sessions.TryGetValue(session, out account);
            switch (request.HttpMethod + " " + request.Url.AbsolutePath)
            {
                case "GET /platform/gcm/commonlogin/getPublicKey":
                    return Json(new { code = 0, public_key = Convert.ToBase64String(SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(rsa.Public).GetEncoded()) });
                case "POST /platform/gcm/commonlogin/toLogin":
                    return Login(JObject.Parse(text));
                case "GET /platform/gcm/commonlogin/loginOut":
                    sessions.Remove(session);
                    return Json(new { code = 0, msg = "已退出登录" });
                case "GET /platform/gcm/ca-login/login":
                    return CompanyAccount(data.companies.FirstOrDefault(x => x.caSerials.Contains(query["caNum"])), true, "该CA锁未绑定账号");
                case "POST /platform/gcm/ca-login/checkUserRegistedOfMultyIndustry":
                    return CompanyAccount(Company((string)JObject.Parse(text)["unifiedTransactionCode"]), false, "企业未注册");
                case "POST /platform/gcm/ca-login/appLogin":
                    return CompanyAccount(Company((string)JObject.Parse(text)["unifiedTransactionCode"]), true, "企业未注册");
                case "POST /platform/gcm/mststs_api/pdf-conversion-info/unAllSignPdfInfoList/v1":
                    return account == null ? Json(new { code = 401, msg = "未登录" }) : List(account, JObject.Parse(text));
                case "POST /platform/gcm/mststs_api/pdf-conversion-info/submitFile":
                    return account == null ? Json(new { code = 401, msg = "未登录" }) : Submit(account, Multipart(request.ContentType, body));
                case "GET /platform/attach/download":
                    return data.files.Any(x => x.attachId == query["attachId"])
                        ? new Reply { Type = "application/pdf", Body = File.ReadAllBytes(pdfPath) }
                        : NotFound();
                case "POST /mca/gateway":
                    return Gateway(request.Headers, Field(Multipart(request.ContentType, body), "businessData"));
                case "GET /mca/scan":
                    return Scan(query["tid"], data.holders.FirstOrDefault(x => x.id == query["holder"]));
                case "GET /jsgc/register":
                    return RegisterPage(JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(query["data"]))));
                case "POST /jsgc/register":
                    return Register(Form(text));
                case "GET /usermgr/":
                    return Html("<script>var q = location.hash.split('?')[1]; if (q) location.replace('employees?' + q);</script><p>请从签章客户端打开</p>");
                case "GET /usermgr/employees":
                    return Employees(query["userName"]?.Trim('\''), query["password"]?.Trim('\''));
                case "GET /app/":
                    return Html("<h1>移动CA APP 下载</h1><p>在手机上安装移动CA APP，扫描登录二维码并确认。</p>");
                default:
                    return NotFound();
            }
        }

        private Reply Login(JObject body)
        {
            string password = null;
            try
            {
                var engine = new Pkcs1Encoding(new RsaEngine());
                engine.Init(false, rsa.Private);
                byte[] cipher = Convert.FromBase64String((string)body["password"]);
                password = Encoding.UTF8.GetString(engine.ProcessBlock(cipher, 0, cipher.Length));
            }
            catch (Exception)
            {
            }
            var account = data.accounts.FirstOrDefault(x => x.username == (string)body["username"] && x.password == password);
            if (account == null)
            {
                return Json(new { code = 1, msg = "用户名或密码错误" });
            }
            string session = Guid.NewGuid().ToString("N");
            sessions[session] = account;
            var reply = Json(new { code = 0, token = session, msg = "登录成功" });
            reply.Cookie = "SESSION=" + session + "; Path=/";
            return reply;
        }

        /// <summary>
        /// The company's account, DES-encrypted when withAccount; a refused company gets code 1002.
        /// </summary>
        private Reply CompanyAccount(Company company, bool withAccount, string missing)
        {
            if (company?.refused != null)
            {
                return Json(new { success = false, code = 1002, msg = company.refused });
            }
            var account = company == null ? null : data.accounts.FirstOrDefault(x => x.company == company.code);
            if (account == null)
            {
                return Json(new { success = false, code = 1001, msg = missing });
            }
            if (!withAccount)
            {
                return Json(new { success = true, code = 0, msg = "企业已注册" });
            }
            return Json(new { success = true, code = 0, msg = "成功", data = new { loginId = Des(account.username), passWord = Des(account.password) } });
        }

        private Reply List(Account account, JObject filter)
        {
            var company = Company(account.company);
            var files = data.files.Where(x => x.company == account.company && !submitted.Contains(x.pdfId)
                    && Matches(x.pdfName, filter, "pdfName") && Matches(x.projectName, filter, "tenderProjectName")
                    && Matches(x.projectCode, filter, "tenderProjectCode")
                    && (string.IsNullOrEmpty((string)filter["pdfType"]) || x.pdfType == (string)filter["pdfType"]))
                .Select(x => new
                {
                    x.pdfId, x.attachId, x.pdfName, x.pdfType, x.projectName, x.projectCode, x.convertDate, x.dynamicSign, x.winnerName,
                    enterpriseId = company.code, enterpriseName = company.name, signStatus = "0",
                    savePath = x.pdfId + ".pdf", downloadUrl = "attach/download?attachId=" + x.attachId
                });
            return Json(new { code = 0, msg = "成功", data = files });
        }

        private static bool Matches(string value, JObject filter, string key)
        {
            string wanted = (string)filter[key];
            return string.IsNullOrEmpty(wanted) || (value ?? "").Contains(wanted);
        }

        private Reply Submit(Account account, Dictionary<string, byte[]> form)
        {
            string pdfId = Field(form, "pdfId");
            var file = data.files.FirstOrDefault(x => x.pdfId == pdfId && x.company == account.company && !submitted.Contains(x.pdfId));
            if (file == null)
            {
                return Json(new { code = 1, msg = "文件不存在或已提交" });
            }
            byte[] pdf;
            if (!form.TryGetValue("file", out pdf) || pdf.Length == 0)
            {
                return Json(new { code = 1, msg = "未收到文件" });
            }
            Directory.CreateDirectory(submittedFolder);
            File.WriteAllBytes(Path.Combine(submittedFolder, pdfId + ".pdf"), pdf);
            submitted.Add(pdfId);
            return Json(new { code = 0, msg = "提交成功" });
        }

        /// <summary>
        /// The mobile-CA service: checks the client's Authorization and recomputes its HMAC-SM3 signature.
        /// </summary>
        private Reply Gateway(System.Collections.Specialized.NameValueCollection headers, string businessData)
        {
            if (headers["Authorization"] != "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(data.clientId + ":" + data.clientSecret)))
            {
                return Json(new { code = 401, msg = "客户端认证失败" });
            }
            var signed = new List<string>
            {
                "Authorization=" + headers["Authorization"], "FeatureCode=" + headers["FeatureCode"], "Nonce=" + headers["Nonce"],
                "ServiceCode=" + headers["ServiceCode"], "Timestamp=" + headers["Timestamp"], "Version=" + headers["Version"],
            };
            if (!string.IsNullOrEmpty(businessData))
            {
                signed.Add("businessData=" + businessData);
            }
            string salt = headers["Timestamp"].Substring(0, 3) + headers["Nonce"].Substring(0, 3);
            if (!string.Equals(HmacSm3(string.Join(",", signed) + salt), headers["Signature"], StringComparison.OrdinalIgnoreCase))
            {
                return Json(new { code = 403, msg = "签名校验失败" });
            }
            if (headers["ServiceCode"] != "sharedLoginRegistration")
            {
                return Json(new { code = 404, msg = "服务不存在" });
            }
            string tid = string.IsNullOrEmpty(businessData) ? "" : (string)JObject.Parse(businessData)["tid"] ?? "";
            Holder holder;
            switch (headers["FeatureCode"])
            {
                case "generateLoginQRCode":
                    tid = Guid.NewGuid().ToString("N");
                    scans[tid] = null;
                    byte[] png = new PngByteQRCode(new QRCodeGenerator().CreateQrCode(Prefix + "mca/scan?tid=" + tid, QRCodeGenerator.ECCLevel.M)).GetGraphic(4);
                    return Json(new { code = 200, data = new { tid, qrCodeImageBase64 = Convert.ToBase64String(png) } });
                case "queryQRCodeScannedStatus":
                    if (!scans.TryGetValue(tid, out holder))
                    {
                        return Json(new { code = 404, msg = "二维码不存在" });
                    }
                    return Json(new { code = 200, data = new { scannedStatus = holder == null ? "01" : "03" } });
                case "getUserAuthInfo":
                    if (!scans.TryGetValue(tid, out holder) || holder == null)
                    {
                        return Json(new { code = 404, msg = "二维码未确认" });
                    }
                    var company = Company(holder.company);
                    return Json(new
                    {
                        code = 200,
                        data = new
                        {
                            tid, loginUserType = "02", orgName = company.name, orgCode = company.orgCode, orgTransactionCode = company.code,
                            personalName = holder.name, personalTransactionCode = holder.code, telephoneNumber = holder.phone,
                            idCardHash = holder.idCardHash, publicKeyAlgorithm = "SM2"
                        }
                    });
                default:
                    return Json(new { code = 404, msg = "功能不存在" });
            }
        }

        /// <summary>
        /// The phone app: the holder confirms the QR code with the given tid.
        /// </summary>
        private Reply Scan(string tid, Holder holder)
        {
            if (tid == null || holder == null || !scans.ContainsKey(tid))
            {
                return NotFound();
            }
            scans[tid] = holder;
            return Html("<p>" + Encode(holder.name) + " 已确认登录</p>");
        }

        private Reply RegisterPage(JObject model)
        {
            string code = (string)model["unifiedTransactionCode"], name = (string)model["legalName"];
            return Html(string.Format(
                "<h1>企业注册</h1><p>企业名称：{0}</p><p>统一社会信用代码：{1}</p><p>经办人：{2} {3}</p>" +
                "<form method=\"post\" action=\"register\"><input type=\"hidden\" name=\"code\" value=\"{1}\"><input type=\"hidden\" name=\"name\" value=\"{0}\">" +
                "账号 <input name=\"username\" value=\"{3}\"> 密码 <input type=\"password\" name=\"password\"> <button>注册</button></form>",
                Encode(name), Encode(code), Encode((string)model["userName"]), Encode((string)model["telephoneNum"])));
        }

        private Reply Register(System.Collections.Specialized.NameValueCollection form)
        {
            string code = form["code"], username = form["username"], password = form["password"];
            if (string.IsNullOrEmpty(code) || string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                return Html("<p>请填写账号和密码</p>", 400);
            }
            if (data.accounts.Any(x => x.company == code || x.username == username))
            {
                return Html("<p>企业或账号已注册</p>", 409);
            }
            if (Company(code) == null)
            {
                data.companies.Add(new Company { code = code, name = form["name"] });
            }
            data.accounts.Add(new Account { username = username, password = password, company = code });
            return Html("<p>注册成功，请返回签章客户端</p>");
        }

        private Reply Employees(string username, string password)
        {
            var account = data.accounts.FirstOrDefault(x => x.username == username && x.password == password);
            if (account == null)
            {
                return Html("<p>用户名或密码错误</p>", 403);
            }
            return Html("<h1>" + Encode(Company(account.company).name) + " 员工</h1><table><tr><th>姓名</th><th>手机号</th></tr>" +
                string.Concat(data.holders.Where(x => x.company == account.company).Select(x => "<tr><td>" + Encode(x.name) + "</td><td>" + Encode(x.phone) + "</td></tr>")) +
                "</table>");
        }

        private Company Company(string code)
        {
            return data.companies.FirstOrDefault(x => x.code == code);
        }

        private string Des(string text)
        {
            byte[] key = Encoding.UTF8.GetBytes(data.desKey), plain = Encoding.UTF8.GetBytes(text);
            using (var des = new DESCryptoServiceProvider())
            using (var encryptor = des.CreateEncryptor(key, key))
            {
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        private string HmacSm3(string message)
        {
            var hmac = new HMac(new SM3Digest());
            hmac.Init(new KeyParameter(Encoding.UTF8.GetBytes(data.signatureSecret)));
            byte[] bytes = Encoding.UTF8.GetBytes(message), mac = new byte[hmac.GetMacSize()];
            hmac.BlockUpdate(bytes, 0, bytes.Length);
            hmac.DoFinal(mac, 0);
            return string.Concat(mac.Select(b => b.ToString("x2")));
        }

        /// <summary>
        /// multipart/form-data: each part's bytes by its name.
        /// </summary>
        private static Dictionary<string, byte[]> Multipart(string contentType, byte[] body)
        {
            var latin1 = Encoding.GetEncoding(28591);
            var parts = new Dictionary<string, byte[]>();
            string boundary = "--" + contentType.Substring(contentType.IndexOf("boundary=") + "boundary=".Length);
            foreach (string part in latin1.GetString(body).Split(new[] { boundary }, StringSplitOptions.None))
            {
                int headerEnd = part.IndexOf("\r\n\r\n");
                if (headerEnd < 0)
                {
                    // Only the preamble and the closing "--" have no headers; a part must name itself.
                    if (part.Length > 0 && !part.StartsWith("--"))
                    {
                        throw new InvalidDataException("multipart part without headers");
                    }
                    continue;
                }
                string value = part.Substring(headerEnd + 4);
                value = value.EndsWith("\r\n") ? value.Substring(0, value.Length - 2) : value;
                parts[Regex.Match(part.Substring(0, headerEnd), "name=\"([^\"]*)\"").Groups[1].Value] = latin1.GetBytes(value);
            }
            return parts;
        }

        private static string Field(Dictionary<string, byte[]> form, string name)
        {
            byte[] value;
            return form.TryGetValue(name, out value) ? Encoding.UTF8.GetString(value) : null;
        }

        /// <summary>
        /// application/x-www-form-urlencoded fields.
        /// </summary>
        private static System.Collections.Specialized.NameValueCollection Form(string body)
        {
            var form = new System.Collections.Specialized.NameValueCollection();
            foreach (string pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] field = pair.Split(new[] { '=' }, 2);
                form[WebUtility.UrlDecode(field[0])] = WebUtility.UrlDecode(field.Length > 1 ? field[1] : "");
            }
            return form;
        }

        private static string Encode(string text)
        {
            return System.Security.SecurityElement.Escape(text);
        }

        private static Reply Json(object value)
        {
            return new Reply { Body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value)) };
        }

        private static Reply Html(string body, int status = 200)
        {
            return new Reply { Status = status, Type = "text/html; charset=utf-8", Body = Encoding.UTF8.GetBytes("<!DOCTYPE html><html><head><meta charset=\"utf-8\"></head><body>" + body + "</body></html>") };
        }

        private static Reply NotFound()
        {
            return Html("<p>404</p>", 404);
        }

        private class Reply
        {
            public int Status = 200;
            public string Type = "application/json; charset=utf-8";
            public byte[] Body;
            public string Cookie;
        }
    }

    public class Data
    {
        public string clientId, clientSecret, signatureSecret, desKey, pdf;
        public List<Company> companies;
        public List<Account> accounts;
        public List<Holder> holders;
        public List<PdfFile> files;
    }

    public class Company
    {
        public string code, orgCode, name, refused;
        public List<string> caSerials = new List<string>();
    }

    public class Account
    {
        public string username, password, company;
    }

    public class Holder
    {
        public string id, name, code, phone, idCardHash, company;
    }

    public class PdfFile
    {
        public string pdfId, attachId, pdfName, pdfType, projectName, projectCode, convertDate, company, dynamicSign, winnerName;
    }
}

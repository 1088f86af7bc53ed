/*
 * Runs the client's HTTP helpers end to end against the server that StandInTest starts. It covers
 * account login, QR-code login through the mobile CA gateway, the registration check, registering
 * a company on the trading site, and listing, downloading and submitting unsigned files. Helpers
 * build signed gateway requests and take a QR code from creation through a simulated scan to the
 * holder's data. They then turn that data into the JSON body used by the registration check and
 * ToMCALogin. Login state sits in static Config fields such as Token and UserName, so the file
 * tests call LogIn first.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using GSignatureApplication.Entity;
using GSignatureApplication.Entity.QRCode;
using GSignatureApplication.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Xunit;

namespace GSignatureApplication.Tests
{
    public class ServerJobTests : StandInTest
    {
        /// <summary>
        /// Writes property names in camelCase, so UnifiedTransactionCode goes out as
        /// unifiedTransactionCode.
        /// </summary>
        private static readonly JsonSerializerSettings CamelCase = new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() };

        /// <summary>A mobile-CA request, signed the way Login signs it.</summary>
        private static QRPostParam Request(string featureCode, string tid)
        {
            // getSignature is called only after every other field is set; the tampered case later
            // changes businessData after signing and expects the request to be refused.
            QRPostParam postParam = new QRPostParam();
            postParam.nonce = Guid.NewGuid().ToString().ToLower();
            // The timestamp is taken five minutes ahead of now before ConvertDataTimeToLong turns
            // it into a number.
            postParam.timestamp = postParam.ConvertDataTimeToLong(DateTime.Now.AddMinutes(5)).ToString();
            postParam.authorization = postParam.getAuthorization(Config.ClientId, Config.ClientSecret);
            postParam.serviceCode = "sharedLoginRegistration";
            postParam.featureCode = featureCode;
            // For generateLoginQRCode the tid is null, since no QR code exists yet.
            postParam.businessData = postParam.getBusinessData("tid", tid);
            postParam.signature = postParam.getSignature().ToLower();
            return postParam;
        }

        private static T Post<T>(QRPostParam postParam)
        {
            // Uses the PostUrl overload that takes the whole QRPostParam, unlike CheckRegistered,
            // which posts a raw JSON body to a URL.
            return JsonConvert.DeserializeObject<T>(HttpRequstHelper.PostUrl(postParam));
        }

        /// <summary>QR code, the holder's scan on the phone stand-in, the scan status, then the holder's data.</summary>
        private QRCodeLoginInfo Scan(string holder)
        {
            var qrCode = Post<GetQRCodeContentResponse>(Request("generateLoginQRCode", null));
            Assert.Equal(200, qrCode.code);
            // Decodes the Base64 image and checks bytes 1 to 3 for the PNG signature text,
            // skipping the first signature byte.
            Assert.Equal("PNG", Encoding.ASCII.GetString(Convert.FromBase64String(qrCode.data.qrCodeImageBase64), 1, 3));
            string tid = qrCode.data.tid;
            // Before the scan the status reads "01"; after the scan request it must read "03".
            Assert.Equal("01", Post<GetQRCodeIsScanedResponse>(Request("queryQRCodeScannedStatus", tid)).data.scannedStatus);
            // The holder query parameter decides whose data the server returns from
            // getUserAuthInfo for this tid.
            Get(Prefix + "mca/scan?tid=" + tid + "&holder=" + holder);
            Assert.Equal("03", Post<GetQRCodeIsScanedResponse>(Request("queryQRCodeScannedStatus", tid)).data.scannedStatus);
            var info = Post<GetQRCodeLoginInfoResponse>(Request("getUserAuthInfo", tid));
            Assert.Equal(200, info.code);
            return info.data;
        }

        /// <summary>The subject data Login sends to the registration check and to ToMCALogin.</summary>
        private static string CompanyData(QRCodeLoginInfo data)
        {
            // AccessToken is always sent empty, and int.Parse throws if loginUserType is not
            // numeric.
            return JsonConvert.SerializeObject(new UserRegistedOfMultyIndustryPostParam
            {
                UnifiedTransactionCode = data.orgTransactionCode,
                PersonalTransactionCode = data.personalTransactionCode,
                PersonName = data.personalName,
                TelephoneNum = data.telephoneNumber,
                LegalCode = data.orgCode,
                LegalName = data.orgName,
                AccessToken = "",
                LoginUserType = int.Parse(data.loginUserType),
                IdCardMD5 = data.idCardHash,
                PubCert = data.signatureCert,
                AlgorithmType = data.publicKeyAlgorithm,
                Tid = data.tid,
            }, CamelCase);
        }

        private static MCALoginCheckUserRegistedResponse CheckRegistered(string companyData)
        {
            string url = Config.BaseUrl + Config.UrlPathCALoginCheckUserRegistedOfMultyIndustry;
            // Posts the JSON straight to the check URL rather than through the gateway.
            return JsonConvert.DeserializeObject<MCALoginCheckUserRegistedResponse>(HttpRequstHelper.PostUrl(url, companyData, "", "", false));
        }

        private static void LogIn()
        {
            Assert.True(HttpRequstHelper.ToLogin("njsl2026", "Njsl@2026", out string msg), msg);
        }

        [Fact]
        public void Account_login_takes_a_token_and_a_wrong_password_gets_the_servers_message()
        {
            // Clearing the token first means the check on the next lines proves that ToLogin set
            // it.
            Config.Token = null;
            Assert.True(HttpRequstHelper.ToLogin("njsl2026", "Njsl@2026", out string msg));
            Assert.False(string.IsNullOrEmpty(Config.Token));

            // A wrong password returns false and puts the server's own text in msg.
            Assert.False(HttpRequstHelper.ToLogin("njsl2026", "Njsl@2025", out msg));
            Assert.Equal("用户名或密码错误", msg);
        }

        [Fact]
        public void QR_login_runs_from_the_code_to_the_trading_platform_and_a_tampered_request_is_refused()
        {
            QRCodeLoginInfo holder = Scan("zhangwei");
            Assert.Equal("南京示例建设工程有限公司", holder.orgName);
            string companyData = CompanyData(holder);
            Assert.True(CheckRegistered(companyData).Success);
            // A successful ToMCALogin fills Config.UserName and UserPWD, which the following
            // ToLogin reuses.
            Assert.True(HttpRequstHelper.ToMCALogin(companyData, out string msg), msg);
            Assert.Equal("njsl2026", Config.UserName);
            Assert.True(HttpRequstHelper.ToLogin(Config.UserName, Config.UserPWD, out msg), msg);

            QRPostParam tampered = Request("queryQRCodeScannedStatus", holder.tid);
            // businessData is swapped for a random tid after signing, so the signature no longer
            // matches the body.
            tampered.businessData = tampered.getBusinessData("tid", Guid.NewGuid().ToString("N"));
            Assert.NotEqual(200, Post<GetQRCodeIsScanedResponse>(tampered).code);
        }

        [Fact]
        public void An_unregistered_company_registers_on_the_site_then_logs_in_and_a_refused_one_gets_1002()
        {
            QRCodeLoginInfo holder = Scan("liqiang");
            string companyData = CompanyData(holder);
            var check = CheckRegistered(companyData);
            // An unregistered company fails the check with a code other than 1002, and ToMCALogin
            // is refused.
            Assert.False(check.Success);
            Assert.NotEqual(1002, check.Code);
            Assert.False(HttpRequstHelper.ToMCALogin(companyData, out string msg));

            // the registration address Main opens in register mode
            var model = new UserRegisteParameterModel(holder.telephoneNumber, holder.orgCode, holder.personalName, holder.orgName, holder.orgTransactionCode);
            // The model is serialized to camelCase JSON, encoded as UTF-8, Base64-encoded and then
            // URL-encoded, since Base64 output can contain +, / and =.
            string data = WebUtility.UrlEncode(Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(model, CamelCase))));
            Assert.Contains("无锡示例路桥有限公司", Get(Config.URLJSGC + Config.UrlPathRegister + Config.UrlParameterOfRegister + data));
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                // This form post registers the company on the site, after which the same check and
                // login succeed.
                client.UploadValues(Config.URLJSGC + Config.UrlPathRegister, new NameValueCollection
                {
                    { "code", holder.orgTransactionCode }, { "name", holder.orgName }, { "username", "wxlq2026" }, { "password", "Wxlq@2026" },
                });
            }

            Assert.True(CheckRegistered(companyData).Success);
            Assert.True(HttpRequstHelper.ToMCALogin(companyData, out msg), msg);
            Assert.True(HttpRequstHelper.ToLogin(Config.UserName, Config.UserPWD, out msg), msg);
            // The new account's list holds only its own file, F2001.
            Assert.Equal(new[] { "F2001" }, HttpRequstHelper.GetUnSignPdfInfoList("", "", "", "").Select(x => x.pdfId));

            // A third holder is refused with Code 1002, unlike the plain unregistered case above.
            var refused = CheckRegistered(CompanyData(Scan("zhaomin")));
            Assert.False(refused.Success);
            Assert.Equal(1002, refused.Code);
        }

        [Fact]
        public void File_list_is_numbered_newest_first_and_each_filter_narrows_it()
        {
            LogIn();
            var all = HttpRequstHelper.GetUnSignPdfInfoList("", "", "", "");
            // The list comes newest first, and No is numbered from 1 in that order.
            Assert.Equal(new[] { "F1003", "F1002", "F1001" }, all.Select(x => x.pdfId));
            Assert.Equal(new[] { 1, 2, 3 }, all.Select(x => x.No));

            Assert.Equal(new[] { "F1001" }, HttpRequstHelper.GetUnSignPdfInfoList("投标函", "", "", "").Select(x => x.pdfId));
            Assert.Equal(new[] { "F1002", "F1001" }, HttpRequstHelper.GetUnSignPdfInfoList("", "秦淮河", "", "").Select(x => x.pdfId));
            Assert.Equal(new[] { "F1003" }, HttpRequstHelper.GetUnSignPdfInfoList("", "", "JS2026-0205", "").Select(x => x.pdfId));
            Assert.Equal(new[] { "F1003" }, HttpRequstHelper.GetUnSignPdfInfoList("", "", "", "中标文件").Select(x => x.pdfId));
            // Filters combine; when no file matches both, the result is null rather than an empty
            // list.
            Assert.Null(HttpRequstHelper.GetUnSignPdfInfoList("投标函", "", "JS2026-0205", ""));
        }

        [Fact]
        public void A_downloaded_file_is_submitted_and_leaves_the_list()
        {
            LogIn();
            SignPdfInfo file = HttpRequstHelper.GetUnSignPdfInfoList("", "", "", "").First();
            // savePath is relative to DownFolder.
            string path = Path.Combine(Config.DownFolder, file.savePath);
            Assert.True(FileHelper.download(Config.DownloadUrl + "attach/download?attachId=" + file.attachId, path, false));
            // Reads the file as text only to check the %PDF header.
            Assert.StartsWith("%PDF", File.ReadAllText(path));

            // a failed download keeps the copy already there
            Assert.False(FileHelper.download(Config.DownloadUrl + "attach/download?attachId=missing", path, false));
            Assert.True(File.Exists(path));

            // SubmitFile is given the full local path through savePath.
            file.savePath = path;
            Assert.True(HttpRequstHelper.SubmitFile(file));
            Assert.DoesNotContain(file.pdfId, HttpRequstHelper.GetUnSignPdfInfoList("", "", "", "").Select(x => x.pdfId));
            // Submitting the same file again throws once it has left the list.
            Assert.Throws<Exception>(() => HttpRequstHelper.SubmitFile(file));
        }

        [Fact]
        public void After_logout_the_list_is_refused()
        {
            LogIn();
            Assert.True(HttpRequstHelper.LoginOut());
            // After LoginOut, listing throws instead of returning null or an empty list.
            Assert.Throws<Exception>(() => HttpRequstHelper.GetUnSignPdfInfoList("", "", "", ""));
        }
    }
}

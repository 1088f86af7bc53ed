/*
 * Decrypts one Base64 string with DES in the provider's default CBC mode and PKCS7 padding. Every
 * failure, such as a missing DesKey, bad Base64 or wrong padding, is logged and gives null.
 */
using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace GSignatureApplication.Util
{
    /// <summary>
    /// DES 解密服务端下发的账号，密钥取自 App.config 的 DesKey（8 字节，兼作向量）
    /// </summary>
    public static class DesHelper
    {
        /// <summary>
        /// 解密 Base64 的 DES-CBC 密文
        /// </summary>
        /// <returns>明文，失败返回 null</returns>
        public static string DecryptString(string text)
        {
            try
            {
                // The key must come to exactly 8 UTF-8 bytes; any other length makes
                // CreateDecryptor throw, and the catch turns that into null.
                byte[] key = Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["DesKey"]);
                byte[] data = Convert.FromBase64String(text);
                using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
                using (ICryptoTransform decryptor = des.CreateDecryptor(key, key))
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch (Exception ex)
            {
                LoggingService.WriteLog("DecryptString 失败：" + ex.Message);
                return null;
            }
        }
    }
}

/*
 * Encrypts a short UTF-8 string as a single block with the server's RSA public key through Bouncy
 * Castle and returns the ciphertext as Base64. Any failure, such as bad key text or content too
 * long for one block, is logged and gives null.
 */
using System;
using System.Text;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Security;

namespace GSignatureApplication.Util
{
    /// <summary>
    /// RSA 加密（服务端公钥）
    /// </summary>
    public static class RSAHelper
    {
        /// <summary>
        /// 用 Base64 的公钥（X.509 SubjectPublicKeyInfo）加密，PKCS#1 填充
        /// </summary>
        /// <returns>Base64 密文，失败返回 null</returns>
        public static string RSAEncrypt(string publicKey, string content)
        {
            try
            {
                Pkcs1Encoding engine = new Pkcs1Encoding(new RsaEngine());
                engine.Init(true, PublicKeyFactory.CreateKey(Convert.FromBase64String(publicKey)));
                byte[] data = Encoding.UTF8.GetBytes(content);
                // With a 1024-bit key, one block holds at most 117 input bytes (128 minus 11 bytes
                // of PKCS#1 padding). Longer content makes ProcessBlock throw.
                return Convert.ToBase64String(engine.ProcessBlock(data, 0, data.Length));
            }
            catch (Exception ex)
            {
                LoggingService.WriteLog("RSAEncrypt 失败：" + ex.Message);
                return null;
            }
        }
    }
}

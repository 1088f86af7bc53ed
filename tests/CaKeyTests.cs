using System;
using System.IO;
using Xunit;

namespace GSignatureApplication.Tests
{
    /// <summary>
    /// The CA key through CryptoHelper and the SKF stand-in (stubs/native/skf.c), a key folder made for each test.
    /// </summary>
    public class CaKeyTests : StandInTest
    {
        private readonly string keyFolder = Path.Combine(Path.GetTempPath(), "skf-key-" + Guid.NewGuid().ToString("N"));

        public CaKeyTests()
        {
            Directory.CreateDirectory(keyFolder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Key", "cert.der"), Path.Combine(keyFolder, "cert.der"));
            File.WriteAllText(Path.Combine(keyFolder, "pin"), "123456");
            // Two retries are allowed. The second test expects the correct PIN between its wrong
            // ones not to restore this count, so the second wrong PIN locks the key and even
            // 123456 is then refused.
            File.WriteAllText(Path.Combine(keyFolder, "retries"), "2");
            Environment.SetEnvironmentVariable("SKF_KEY_DIR", keyFolder);
        }

        [Fact]
        public void CA_key_login_reads_the_key_checks_the_pin_and_logs_in_with_the_bound_account()
        {
            string serialNumber = CryptoHelper.GetSerialNumber();
            Assert.Equal("5A3F19C2B7E04D11", serialNumber);
            Assert.Equal("南京示例建设工程有限公司", CryptoHelper.GetCAName());
            Assert.True(CryptoHelper.Login("123456"));

            Assert.True(HttpRequstHelper.ToCALogin(serialNumber, out string msg), msg);
            Assert.Equal("njsl2026", Config.UserName);
            Assert.True(HttpRequstHelper.ToLogin(Config.UserName, Config.UserPWD, out msg), msg);
        }

        [Fact]
        public void Wrong_pins_are_refused_until_the_key_locks_and_without_a_key_there_is_no_serial()
        {
            Assert.False(CryptoHelper.Login("654321"));
            Assert.True(CryptoHelper.Login("123456"));
            Assert.False(CryptoHelper.Login("654321"));
            Assert.False(CryptoHelper.Login("123456"));

            // A serial bound to no company gives the server's unbound-key message.
            Assert.False(HttpRequstHelper.ToCALogin("0102030405", out string msg));
            Assert.Equal("该CA锁未绑定账号", msg);

            Environment.SetEnvironmentVariable("SKF_KEY_DIR", Path.Combine(keyFolder, "missing"));
            Assert.Null(CryptoHelper.GetSerialNumber());
        }
    }
}

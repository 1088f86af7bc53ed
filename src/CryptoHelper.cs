/*
 * Reads the signing certificate and checks the user PIN on a CA key through native SKF functions
 * imported by P/Invoke from the library named skf. Each public call goes through OpenContainer,
 * which opens the first present device, its first application and its first container, runs a
 * callback with the application and container handles, and closes the handles again in a finally
 * block. FirstName and ExportCertificate use the same two-call pattern: a null buffer first to
 * learn the size, then a buffer of that size. When an open step fails, the call returns the
 * fallback it was given: null for the two getters and false for Login.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace GSignatureApplication
{
    /// <summary>
    /// CA锁：经锁厂商提供的 SKF 接口（GM/T 0016）读取证书、校验PIN
    /// </summary>
    public static class CryptoHelper
    {
        /// <summary>
        /// If this library can't be found, the first P/Invoke throws DllNotFoundException, and none
        /// of these methods catch it.
        /// </summary>
        private const string SkfLibrary = "skf";
        private const uint SAR_OK = 0;
        /// <summary>
        /// Passed to SKF_VerifyPIN as the PIN type so that the user PIN is checked rather than the
        /// administrator PIN.
        /// </summary>
        private const uint USER_TYPE = 1;

        /// <summary>
        /// Matches the buffer-and-size signature of the three enumerate functions, so FirstName can
        /// drive any of them through a lambda that closes over the device or application handle.
        /// </summary>
        private delegate uint NameList(byte[] names, ref uint size);

        [DllImport(SkfLibrary)]
        private static extern uint SKF_EnumDev(bool bPresent, byte[] szNameList, ref uint pulSize);
        [DllImport(SkfLibrary)]
        private static extern uint SKF_ConnectDev(string szName, out IntPtr phDev);
        [DllImport(SkfLibrary)]
        private static extern uint SKF_DisConnectDev(IntPtr hDev);
        [DllImport(SkfLibrary)]
        private static extern uint SKF_EnumApplication(IntPtr hDev, byte[] szAppName, ref uint pulSize);
        [DllImport(SkfLibrary)]
        private static extern uint SKF_OpenApplication(IntPtr hDev, string szAppName, out IntPtr phApplication);
        [DllImport(SkfLibrary)]
        private static extern uint SKF_CloseApplication(IntPtr hApplication);
        [DllImport(SkfLibrary)]
        private static extern uint SKF_EnumContainer(IntPtr hApplication, byte[] szContainerName, ref uint pulSize);
        [DllImport(SkfLibrary)]
        private static extern uint SKF_OpenContainer(IntPtr hApplication, string szContainerName, out IntPtr phContainer);
        [DllImport(SkfLibrary)]
        private static extern uint SKF_CloseContainer(IntPtr hContainer);
        [DllImport(SkfLibrary)]
        private static extern uint SKF_ExportCertificate(IntPtr hContainer, bool bSignFlag, byte[] pbCert, ref uint pulCertLen);
        [DllImport(SkfLibrary)]
        private static extern uint SKF_VerifyPIN(IntPtr hApplication, uint ulPINType, string szPIN, out uint pulRetryCount);

        /// <summary>
        /// 锁中签名证书的序列号，未插锁返回 null
        /// </summary>
        public static string GetSerialNumber()
        {
            // The ?. keeps a failed export as null instead of throwing.
            return OpenContainer((app, container) => ExportCertificate(container)?.SerialNumber, null);
        }

        /// <summary>
        /// 锁中签名证书持有者名称
        /// </summary>
        public static string GetCAName()
        {
            // With false, GetNameInfo reads the subject rather than the issuer, and SimpleName
            // gives its common name when one is present.
            return OpenContainer((app, container) => ExportCertificate(container)?.GetNameInfo(X509NameType.SimpleName, false), null);
        }

        /// <summary>
        /// 校验用户PIN，锁接受时返回 true
        /// </summary>
        public static bool Login(string pin)
        {
            // The PIN is verified against the application handle, but a container still has to
            // open first; with no device, application or container, false is returned and the PIN
            // is never tried.
            return OpenContainer((app, container) =>
            {
                uint retryCount;
                uint rv = SKF_VerifyPIN(app, USER_TYPE, pin, out retryCount);
                if (rv != SAR_OK)
                {
                    LoggingService.WriteLog(string.Format("SKF_VerifyPIN 0x{0:X8}，剩余次数 {1}", rv, retryCount));
                }
                return rv == SAR_OK;
            }, false);
        }

        private static X509Certificate2 ExportCertificate(IntPtr container)
        {
            uint size = 0;
            // The first call passes a null buffer to ask only for the length. A zero length means
            // the container has no signing certificate.
            if (SKF_ExportCertificate(container, true, null, ref size) != SAR_OK || size == 0)
            {
                return null;
            }
            byte[] cert = new byte[size];
            if (SKF_ExportCertificate(container, true, cert, ref size) != SAR_OK)
            {
                return null;
            }
            // The second call can report fewer bytes than the first one did, so the array is
            // trimmed before parsing. The X509Certificate2 constructor throws on bytes that aren't
            // a certificate, and nothing here catches that.
            Array.Resize(ref cert, (int)size);
            return new X509Certificate2(cert);
        }

        /// <summary>
        /// 连接第一把锁，打开其第一个应用和容器后执行 use；无锁或打开失败返回 none
        /// </summary>
        private static T OpenContainer<T>(Func<IntPtr, IntPtr, T> use, T none)
        {
            // Passing true lists only the devices that are present now.
            string devName = FirstName((byte[] names, ref uint size) => SKF_EnumDev(true, names, ref size));
            // app and container start at zero so the finally block can tell which handles were
            // actually opened.
            IntPtr dev, app = IntPtr.Zero, container = IntPtr.Zero;
            // When connecting fails, the method returns before the try, so SKF_DisConnectDev is
            // not called on a device that was never connected.
            if (devName == null || SKF_ConnectDev(devName, out dev) != SAR_OK)
            {
                return none;
            }
            try
            {
                string appName = FirstName((byte[] names, ref uint size) => SKF_EnumApplication(dev, names, ref size));
                if (appName == null || SKF_OpenApplication(dev, appName, out app) != SAR_OK)
                {
                    return none;
                }
                string containerName = FirstName((byte[] names, ref uint size) => SKF_EnumContainer(app, names, ref size));
                if (containerName == null || SKF_OpenContainer(app, containerName, out container) != SAR_OK)
                {
                    return none;
                }
                // The callback runs while all three handles are open, and its result is returned
                // only after the finally block has closed them. It must not keep the handles.
                return use(app, container);
            }
            finally
            {
                // Handles are closed container first, then application, then device: the reverse
                // of the order they were opened in.
                if (container != IntPtr.Zero)
                {
                    SKF_CloseContainer(container);
                }
                if (app != IntPtr.Zero)
                {
                    SKF_CloseApplication(app);
                }
                SKF_DisConnectDev(dev);
            }
        }

        /// <summary>
        /// SKF 名称列表以 \0 分隔、\0\0 结尾，取第一个
        /// </summary>
        private static string FirstName(NameList list)
        {
            uint size = 0;
            if (list(null, ref size) != SAR_OK || size == 0)
            {
                return null;
            }
            byte[] names = new byte[size];
            if (list(names, ref size) != SAR_OK)
            {
                return null;
            }
            // The buffer holds names separated by NUL and ending in two NULs, decoded with the
            // system default encoding. "KeyA\0KeyB\0\0" splits to "KeyA", "KeyB" and empty
            // entries, and element 0 gives "KeyA".
            string first = Encoding.Default.GetString(names, 0, (int)size).Split('\0')[0];
            // A list that starts with NUL yields an empty first entry, which is reported as no
            // name.
            return first.Length == 0 ? null : first;
        }
    }
}

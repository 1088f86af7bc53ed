/*
 * Shapes of the mobile CA service's replies: one generic envelope with a numeric code and a data
 * payload, closed over three payloads for the QR code content, the scan status and the scanner's
 * login details. The classes hold data only.
 */
namespace GSignatureApplication.Entity.QRCode
{
    /// <summary>
    /// 移动CA接口返回，data 随接口不同
    /// </summary>
    public class QRCodeResponse<T>
    {
        public int code { get; set; }
        public T data { get; set; }
    }

    /// <summary>
    /// Each empty subclass fixes T, which gives a deserializer a concrete type to target.
    /// </summary>
    public class GetQRCodeContentResponse : QRCodeResponse<QRCodeContent>
    {
    }

    public class QRCodeContent
    {
        public string tid { get; set; }
        public string qrCodeImageBase64 { get; set; }
    }

    public class GetQRCodeIsScanedResponse : QRCodeResponse<QRCodeScanned>
    {
    }

    public class QRCodeScanned
    {
        /// <summary>
        /// 扫码状态，03：已确认
        /// </summary>
        public string scannedStatus { get; set; }
    }

    public class GetQRCodeLoginInfoResponse : QRCodeResponse<QRCodeLoginInfo>
    {
    }

    /// <summary>
    /// 扫码人及其企业的认证信息
    /// </summary>
    public class QRCodeLoginInfo
    {
        /// <summary>
        /// The tid is echoed back here so it can be matched against the tid from
        /// GetQRCodeContentResponse.
        /// </summary>
        public string tid { get; set; }
        /// <summary>
        /// 登录类型，02：企业
        /// </summary>
        public string loginUserType { get; set; }
        public string orgName { get; set; }
        public string orgCode { get; set; }
        public string orgTransactionCode { get; set; }
        public string personalName { get; set; }
        public string personalTransactionCode { get; set; }
        public string telephoneNumber { get; set; }
        public string idCardHash { get; set; }
        public string signatureCert { get; set; }
        public string publicKeyAlgorithm { get; set; }
    }
}

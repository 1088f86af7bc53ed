/*
 * Describes one PDF waiting to be signed, the item type of GetUnSignPdfListResponse.Data. Apart
 * from No, every field is a string, including the dates and the status, so any parsing or
 * comparison is left to the code that reads them.
 */
namespace GSignatureApplication.Entity
{
    /// <summary>
    /// 待签PDF文件
    /// </summary>
    public class SignPdfInfo
    {
        /// <summary>
        /// 序号
        /// </summary>
        public int No { get; set; }
        public string pdfId { get; set; }
        /// <summary>
        /// 保存路径：服务端给出相对路径，下载后为本地完整路径
        /// </summary>
        public string savePath { get; set; }
        public string pdfName { get; set; }
        public string hostId { get; set; }
        public string convertDate { get; set; }
        public string pdfType { get; set; }
        public string projectCode { get; set; }
        public string projectName { get; set; }
        public string validateCode { get; set; }
        public string enterpriseId { get; set; }
        public string enterpriseName { get; set; }
        public string operatorId { get; set; }
        public string operatorName { get; set; }
        public string signDate { get; set; }
        /// <summary>
        /// Kept as text, so a status is compared as a string.
        /// </summary>
        public string signStatus { get; set; }
        public string downloadUrl { get; set; }
        public string attachId { get; set; }
        public string dynamicSign { get; set; }
        public string winnerName { get; set; }
    }
}

/*
 * Network and disk helpers. download saves through a temporary file, HttpUploadFile builds a
 * multipart body by hand and sends it with HttpRequstHelper's shared cookie container, and
 * FileCopy retries an overwriting copy while it meets IOException.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace GSignatureApplication.Util
{
    /// <summary>
    /// 文件下载、上传、复制
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// 下载文件到指定路径（目录不存在则创建）
        /// </summary>
        /// <param name="overWriteBefore">true：下载前删除已有文件；false：下载成功后才替换，失败时保留已有文件</param>
        /// <returns>下载失败返回 false</returns>
        public static bool download(string url, string path, bool overWriteBefore)
        {
            try
            {
                // path needs a directory part. A bare file name gives an empty directory, which
                // makes CreateDirectory throw, so the method returns false.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                if (overWriteBefore && File.Exists(path))
                {
                    File.Delete(path);
                }
                // Downloading to path plus .download first means that, with overWriteBefore false,
                // a failed transfer leaves the existing file untouched.
                string tempPath = path + ".download";
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(url, tempPath);
                }
                // File.Move throws if the target exists, so the old copy is deleted just before
                // the move.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                File.Move(tempPath, path);
                return true;
            }
            catch (Exception ex)
            {
                LoggingService.WriteLog(string.Format("download {0} 失败：{1}", url, ex.Message));
                return false;
            }
        }

        /// <summary>
        /// multipart/form-data 上传：nc 的每项为表单字段，值为 path 的那一项以文件内容提交；带登录会话的 cookie
        /// </summary>
        /// <returns>服务端返回内容</returns>
        public static string HttpUploadFile(string url, string path, NameValueCollection nc)
        {
            // The tick count in hex makes a boundary that is unlikely to appear in the content.
            // The same string opens every part, and with a trailing -- it closes the body.
            string boundary = "---------------" + DateTime.Now.Ticks.ToString("x");
            HttpWebRequest webrequest = WebRequest.Create(url) as HttpWebRequest;
            webrequest.Method = "POST";
            webrequest.ContentType = "multipart/form-data; boundary=" + boundary;
            webrequest.CookieContainer = HttpRequstHelper.Cookie;
            using (MemoryStream body = new MemoryStream())
            {
                foreach (string key in nc.Keys)
                {
                    // A field is sent as a file only when its value equals path exactly; every
                    // other value goes as text. The file is read into memory whole.
                    if (nc[key] == path)
                    {
                        // For key pdf and path C:\a\x.pdf, the part header names the field pdf and
                        // the file x.pdf.
                        Write(body, string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: application/octet-stream\r\n\r\n", boundary, key, Path.GetFileName(path)));
                        byte[] file = File.ReadAllBytes(path);
                        body.Write(file, 0, file.Length);
                        Write(body, "\r\n");
                    }
                    else
                    {
                        Write(body, string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n", boundary, key, nc[key]));
                    }
                }
                Write(body, "--" + boundary + "--\r\n");
                // Buffering the whole body first lets ContentLength be set before the request
                // stream is opened.
                webrequest.ContentLength = body.Length;
                using (Stream stream = webrequest.GetRequestStream())
                {
                    body.WriteTo(stream);
                }
            }
            // A non-success HTTP status makes GetResponse throw WebException. Unlike download,
            // this method catches nothing.
            using (WebResponse response = webrequest.GetResponse())
            using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return sr.ReadToEnd();
            }
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// 复制文件（覆盖），文件被占用时重试，最多 tries 次
        /// </summary>
        public static void FileCopy(string source, string target, int tries)
        {
            // i counts attempts from 1. The when filter catches an IOException only while i <
            // tries, so the last failure and any other exception type propagate. With tries of 3
            // there are at most two waits of 500 ms, and a tries value of 1 or less means a single
            // attempt.
            for (int i = 1; ; i++)
            {
                try
                {
                    File.Copy(source, target, true);
                    return;
                }
                catch (IOException ex) when (i < tries)
                {
                    LoggingService.WriteLog(string.Format("FileCopy 第{0}次失败：{1}", i, ex.Message));
                    Thread.Sleep(500);
                }
            }
        }
    }
}

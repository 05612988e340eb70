/*
 * Command-line entry point that loads the license file from the executable's folder and then
 * dispatches on the first argument, ignoring case. "pdfcompress" compresses a PDF, and
 * "getpdfcompresssize" estimates its compressed size; the result of either is returned as the
 * process exit code.
 */
using DraneZo;
using DraneZo.Facades;
using System;
using System.IO;

namespace PubOperate
{
    /// <summary>
    /// Values are 0, 1 and 2 in declaration order; both commands take them as integers, with 1
    /// (COMPRESS_TYPE_NORMAL) as the default.
    /// </summary>
    public enum CompressType
    {
        /// <summary>
        /// 高清
        /// </summary>
        COMPRESS_TYPE_CLARITY,

        /// <summary>
        /// 普通
        /// </summary>
        COMPRESS_TYPE_NORMAL,

        /// <summary>
        /// 精简
        /// </summary>
        COMPRESS_TYPE_CONDENSE
    }
    
    /// <summary>
    /// pdf操作：1、压缩，2、估算压缩后大小
    /// </summary>
    public class Program
    {
        public static bool License()
        {
            String licFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Aspose.Total.lic");
            try
            {
                License license = new License();
                license.SetLicense(licFilePath);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("{0}：加载证书时：{1}{2}",DateTime.Today,ex.Message, ex.StackTrace));
                return false;
            }
        }
        public static int Main(string[] args)
        {
            int result = 1;
            if (args.Length > 1)
            {
                if (!License())
                {
                    return 1;
                }
                string kind = args[0].ToLower();
                if (args.Length > 3 && kind == "pdfcompress")
                {
                    global::OperPdf operPdf = new global::OperPdf();
                    // Arguments: input, output and quality, then an optional password, watermark
                    // text, watermark page count (default 0) and compress type (default 1).
                    result = operPdf.PdfCompress(args[1], args[2], int.Parse(args[3]), (args.Length > 4) ? args[4] : null, (args.Length > 5) ? args[5] : null, (args.Length > 6) ? int.Parse(args[6]) : 0, (args.Length > 7) ? int.Parse(args[7]) : (int)CompressType.COMPRESS_TYPE_NORMAL);
                }
                else if (kind == "getpdfcompresssize" && args.Length > 2)
                {
                    // Arguments: file and quality, then an optional password, page range and
                    // compress type (default "1"). The estimate in bytes, or -1 on failure, is
                    // cast to int and returned directly.
                    return (int)pdfCompress.GetCompressSizeForThread(args[1], args[2], (args.Length > 3) ? args[3] : "", (args.Length > 4) ? args[4] : "", (args.Length > 5) ? args[5] : "1");
                }
            }
            return result;
        }
    }
}

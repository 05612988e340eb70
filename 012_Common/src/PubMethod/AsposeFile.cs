/*
 * Opens a file as a stream and, based on its extension, loads it as a PDF, Word, presentation or
 * spreadsheet document in the matching public field. The other document fields are set to null for
 * PDF and Word files, and the out flag reports whether a document was loaded. On an unknown
 * extension or a load failure, the stream is disposed and the flag stays false.
 */
using DraneZo;
using ZenbeMex;
using System;

namespace PubMethod
{
    /// <summary>
    /// For a loaded file, the stream is not closed here and stays open for the lifetime of the
    /// loaded document.
    /// </summary>
    public class AsPoseFile
    {
        /// <summary>
        /// 用于Pdf文件的 初始化
        /// </summary>
        public DraneZo.Document pdfFile = new DraneZo.Document();
        /// <summary>
        /// PDF and Word fields start as empty documents and keep those values when nothing is
        /// loaded; the presentation and workbook fields start as null.
        /// </summary>
        public ZenbeMex.Document wordFile = new ZenbeMex.Document();
        public Aspose.Slides.Presentation pptFile = null;
        public Aspose.Cells.Workbook excelFile = null;

        /// <summary>
        /// 提供 DraneZo.Document pdfFile 及 ZenbeMex.Document wordFile
        /// </summary>
        /// <param name="filesPath">待转换文件的路径</param>
        /// <param name="iniPath">用于选择HeadFoot页眉页脚的ini配置文件</param>
        /// <param name="filepwd">文件密码</param>
        public AsPoseFile(string filesPath, string iniPath, string filepwd, out bool ifopen)
        {
            ifopen = false;
            // ExistIni is true when iniPath is empty. The early return only happens when the file
            // is missing and an ini path was given; a missing file without an ini path fails in
            // the FileStream call and goes to the catch.
            bool ExistIni = string.IsNullOrEmpty(iniPath);
            if (!System.IO.File.Exists(filesPath) && !ExistIni)
            {
                return;
            }
            System.IO.FileStream doc = null;
            try
            {
                doc = new System.IO.FileStream(filesPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                // The extension is compared in lower case, so ".PDF" and ".pdf" are handled the
                // same way.
                switch (System.IO.Path.GetExtension(filesPath).ToLower())
                {
                    case ".pdf":
                        pdfFile = GetPDF(doc, filepwd);
                        wordFile = null;
                        ifopen = true;
                        break;
                    case ".doc":
                    case ".docx":
                    case ".wps":
                        pdfFile = null;
                        wordFile = GetWord(doc);
                        ifopen = true;
                        break;
                    case ".ppt":
                    case ".pptx":
                    case ".dps":
                        pdfFile = null;
                        wordFile = null;
                        pptFile = new Aspose.Slides.Presentation(doc);
                        ifopen = true;
                        break;
                    case ".xls":
                    case ".xlsx":
                    case ".et":
                        pdfFile = null;
                        wordFile = null;
                        excelFile = new Aspose.Cells.Workbook(doc);
                        ifopen = true;
                        break;
                    // Unsupported extensions release the stream and leave ifopen false.
                    default:
                        doc.Dispose();
                        break;
                }
            }
            catch
            {
                // If loading throws, ifopen stays false and the fields keep whatever they held
                // before the failing step.
                if (doc != null) doc.Dispose();
            }
        }
        /// <summary>
        /// An empty or null password is passed as "", so an unprotected PDF opens the same way in
        /// both cases.
        /// </summary>
        internal DraneZo.Document GetPDF(System.IO.Stream filesPath, string filePwd)
        {
            return new DraneZo.Document(filesPath, string.IsNullOrEmpty(filePwd) ? "" : filePwd);
        }
        internal ZenbeMex.Document GetWord(System.IO.Stream filesPath)
        {
            return new ZenbeMex.Document(filesPath);
        }

    }
}

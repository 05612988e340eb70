using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DraneZo.Devices;

namespace PdfConverter
{
    /// <summary>
    /// Shared rules of the worker's conversions. Every conversion returns 0 on success, -1 when
    /// the source file is missing, -2 when the conversion fails, -3 for a wrong password, -4 for
    /// a page range outside the document, and -6 when it wrote one file per page (the reply then
    /// names the suffix instead of a file). A page range is "" or "all" for every page, or
    /// one-based pages and ranges such as "1-3,5". Output goes to toPath + source name + suffix.
    /// </summary>
    internal static class WorkerFiles
    {
        internal const int Ok = 0, Missing = -1, Failed = -2, WrongPassword = -3, BadRange = -4, PerPage = -6;

        internal static string OutFile(string source, string toPath, string suffix)
        {
            return Path.Combine(toPath ?? "", Path.GetFileNameWithoutExtension(source) + suffix);
        }

        /// <summary>The one-based pages a range names; null when it names a page outside 1..count.</summary>
        internal static List<int> Pages(string range, int count)
        {
            var pages = new List<int>();
            if (string.IsNullOrWhiteSpace(range) || range.Trim().Equals("all", StringComparison.OrdinalIgnoreCase))
            {
                for (int i = 1; i <= count; i++)
                    pages.Add(i);
                return pages;
            }
            foreach (string part in range.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] bounds = part.Split('-');
                int first, last;
                if (!int.TryParse(bounds[0].Trim(), out first))
                    return null;
                last = first;
                if (bounds.Length > 1 && !int.TryParse(bounds[1].Trim(), out last))
                    return null;
                if (first < 1 || last < first || last > count)
                    return null;
                for (int p = first; p <= last; p++)
                    pages.Add(p);
            }
            return pages;
        }

        internal static int Run(string source, Func<int> job)
        {
            if (!File.Exists(source))
                return Missing;
            try
            {
                return job();
            }
            catch (DraneZo.InvalidPasswordException) { return WrongPassword; }
            catch (ZenbeMex.IncorrectPasswordException) { return WrongPassword; }
            catch (Aspose.Slides.InvalidPasswordException) { return WrongPassword; }
            catch (Exception e)
            {
                Common.LogManager.WriteLog(Common.LogFile.Error, e.Message);
                return Failed;
            }
        }

        /// <summary>The source document with only the pages of the range (null for a bad range).</summary>
        internal static DraneZo.Document Select(DraneZo.Document doc, string range)
        {
            List<int> pages = Pages(range, doc.Pages.Count);
            if (pages == null)
                return null;
            if (pages.Count == doc.Pages.Count && pages.SequenceEqual(Enumerable.Range(1, doc.Pages.Count)))
                return doc;
            var part = new DraneZo.Document();
            foreach (int p in pages)
                part.Pages.Add(doc.Pages[p]);
            return part;
        }
    }

    /// <summary>PDF to Word, Excel, PowerPoint, images, HTML and text.</summary>
    public static class PdfToOther
    {
        private static int Save(string from, string range, string pwd, string toPath, string suffix, DraneZo.SaveFormat format, out string outFile)
        {
            return OperPdf.Write(from, range, pwd, toPath, suffix, (part, target) => part.Save(target, format), out outFile);
        }

        public static int PdfToWord(string from, string range, string pwd, string toPath, string suffix, SendMsgManager msg, out string outFile)
        {
            return Save(from, range, pwd, toPath, suffix, suffix == ".doc" ? DraneZo.SaveFormat.Doc : DraneZo.SaveFormat.DocX, out outFile);
        }

        public static int PdfToExcel(string from, string range, string pwd, string toPath, string suffix, SendMsgManager msg, out string outFile)
        {
            return Save(from, range, pwd, toPath, suffix, DraneZo.SaveFormat.Excel, out outFile);
        }

        public static int PdfToPpt(string from, string range, string pwd, string toPath, string suffix, SendMsgManager msg, out string outFile)
        {
            return Save(from, range, pwd, toPath, suffix, DraneZo.SaveFormat.Pptx, out outFile);
        }

        public static int PdfToHtml(string from, string range, string pwd, string toPath, string suffix, SendMsgManager msg, out string outFile)
        {
            return Save(from, range, pwd, toPath, suffix, DraneZo.SaveFormat.Html, out outFile);
        }

        /// <summary>The text of the pages in the range, page after page.</summary>
        public static int PdfToTxt(string from, string range, string pwd, string toPath, string suffix, SendMsgManager msg, out string outFile)
        {
            string target = WorkerFiles.OutFile(from, toPath, suffix);
            outFile = "";
            int ret = WorkerFiles.Run(from, () =>
            {
                var doc = new DraneZo.Document(from, pwd ?? "");
                List<int> pages = WorkerFiles.Pages(range, doc.Pages.Count);
                if (pages == null)
                    return WorkerFiles.BadRange;
                using (var writer = new StreamWriter(target))
                    foreach (int p in pages)
                    {
                        var absorber = new DraneZo.Text.TextAbsorber();
                        doc.Pages[p].Accept(absorber);
                        writer.WriteLine(absorber.Text);
                    }
                return WorkerFiles.Ok;
            });
            if (ret == WorkerFiles.Ok)
                outFile = target;
            return ret;
        }

        /// <summary>One image per page: name + suffix for a single page, name_N + suffix otherwise (-6).</summary>
        public static int PdfToImg(string from, string range, string pwd, string toPath, string suffix, SendMsgManager msg, out string outFile)
        {
            string result = "";
            int ret = WorkerFiles.Run(from, () =>
            {
                var doc = new DraneZo.Document(from, pwd ?? "");
                List<int> pages = WorkerFiles.Pages(range, doc.Pages.Count);
                if (pages == null)
                    return WorkerFiles.BadRange;
                var resolution = new Resolution(150);
                ImageDevice device;
                switch (suffix)
                {
                    case ".png": device = new PngDevice(resolution); break;
                    case ".bmp": device = new BmpDevice(resolution); break;
                    case ".gif": device = new GifDevice(resolution); break;
                    case ".emf": device = new EmfDevice(resolution); break;
                    default: device = new JpegDevice(resolution); break;
                }
                foreach (int p in pages)
                {
                    string name = pages.Count == 1 ? Path.GetFileNameWithoutExtension(from) : Path.GetFileNameWithoutExtension(from) + "_" + p;
                    result = Path.Combine(toPath ?? "", name + suffix);
                    using (var fs = new FileStream(result, FileMode.Create))
                        device.Process(doc.Pages[p], fs);
                }
                return pages.Count == 1 ? WorkerFiles.Ok : WorkerFiles.PerPage;
            });
            outFile = ret == WorkerFiles.Ok || ret == WorkerFiles.PerPage ? result : "";
            return ret;
        }
    }

    /// <summary>Word, Excel, PowerPoint, images and drawings to PDF.</summary>
    public static class OtherToPdf
    {
        private static int Convert(string from, string toPath, string suffix, Action<string> save, out string outFile)
        {
            string target = WorkerFiles.OutFile(from, toPath, suffix);
            outFile = "";
            int ret = WorkerFiles.Run(from, () => { save(target); return WorkerFiles.Ok; });
            if (ret == WorkerFiles.Ok)
                outFile = target;
            return ret;
        }

        public static int WordToPdf(string from, string range, string pwd, string toPath, string suffix, SendMsgManager msg, out string outFile)
        {
            return Convert(from, toPath, suffix, target => new ZenbeMex.Document(from).Save(target, ZenbeMex.SaveFormat.Pdf), out outFile);
        }

        public static int ExcelToPdf(string from, string range, string pwd, string toPath, string suffix, SendMsgManager msg, out string outFile)
        {
            return Convert(from, toPath, suffix, target => new Aspose.Cells.Workbook(from).Save(target, Aspose.Cells.SaveFormat.Pdf), out outFile);
        }

        public static int PptToPdf(string from, string range, string pwd, string toPath, string suffix, SendMsgManager msg, out string outFile)
        {
            return Convert(from, toPath, suffix, target => new Aspose.Slides.Presentation(from).Save(target, Aspose.Slides.Export.SaveFormat.Pdf), out outFile);
        }

        /// <summary>Images ("|" between several) into one PDF, one image per page, named after the first.</summary>
        public static int ImgToPdf(string from, string range, string pwd, string toPath, string suffix, SendMsgManager msg, out string outFile)
        {
            string[] images = from.Split('|');
            if (images.Any(i => !File.Exists(i)))
            {
                outFile = "";
                return WorkerFiles.Missing;
            }
            return Convert(images[0], toPath, suffix, target =>
            {
                var doc = new DraneZo.Document();
                foreach (string image in images)
                    doc.Pages.Add().Paragraphs.Add(new DraneZo.Image { File = image });
                doc.Save(target);
            }, out outFile);
        }

        /// <summary>Drawings (.dwg) cannot be read by any library here: always -2.</summary>
        public static int CadToPdf(string from, string range, string pwd, string toPath, string suffix, SendMsgManager msg, out string outFile)
        {
            return Convert(from, toPath, suffix, target => { throw new NotSupportedException("Drawings (.dwg) cannot be converted: no drawing library is available."); }, out outFile);
        }
    }

    /// <summary>Operations on PDF files: merge, split, compress, decrypt, page images, text.</summary>
    public static class OperPdf
    {
        /// <summary>Merges the files ("|" between them) with their page ranges and passwords into toPath\merge.pdf.</summary>
        public static int PdfMerge(string fromFiles, string pageRanges, string passWords, string toPath, string suffix, SendMsgManager msg, out string outFile)
        {
            string[] files = fromFiles.Split('|');
            string[] ranges = pageRanges.Split('|');
            string[] passwords = passWords.Split('|');
            string target = Path.Combine(toPath ?? "", "merge" + suffix);
            outFile = "";
            if (files.Any(f => !File.Exists(f)))
                return WorkerFiles.Missing;
            int ret = WorkerFiles.Run(files[0], () =>
            {
                var merged = new DraneZo.Document();
                for (int i = 0; i < files.Length; i++)
                {
                    var doc = new DraneZo.Document(files[i], i < passwords.Length ? passwords[i] : "");
                    List<int> pages = WorkerFiles.Pages(i < ranges.Length ? ranges[i] : "", doc.Pages.Count);
                    if (pages == null)
                        return WorkerFiles.BadRange;
                    foreach (int p in pages)
                        merged.Pages.Add(doc.Pages[p]);
                }
                merged.Save(target);
                return WorkerFiles.Ok;
            });
            if (ret == WorkerFiles.Ok)
                outFile = target;
            return ret;
        }

        /// <summary>The pages of the range as a new PDF (name_split.pdf).</summary>
        public static int PdfSplit(string from, string range, string pwd, string toPath, string suffix, SendMsgManager msg, out string outFile)
        {
            return Write(from, range, pwd, toPath, "_split" + suffix, (doc, target) => doc.Save(target), out outFile);
        }

        /// <summary>The pages of the range with their resources optimised (name_compress.pdf).</summary>
        public static int PdfCompress(string from, string range, string pwd, string toPath, string suffix, SendMsgManager msg, out string outFile)
        {
            return Write(from, range, pwd, toPath, "_compress" + suffix, (doc, target) => { doc.OptimizeResources(); doc.Save(target); }, out outFile);
        }

        /// <summary>The document opened with its password and saved without encryption (name_decrypt.pdf).</summary>
        public static int PdfDecode(string from, string range, string pwd, string toPath, string suffix, SendMsgManager msg, out string outFile)
        {
            return Write(from, range, pwd, toPath, "_decrypt" + suffix, (doc, target) => { doc.Decrypt(); doc.Save(target); }, out outFile);
        }

        public static int PdfGetImg(string from, string range, string pwd, string toPath, string suffix, SendMsgManager msg, out string outFile)
        {
            return PdfToOther.PdfToImg(from, range, pwd, toPath, ".jpg", msg, out outFile);
        }

        /// <summary>The text of the pages (there is no OCR engine here: only text the PDF holds is found).</summary>
        public static int OcrToTxt(string from, string range, string pwd, string toPath, string suffix, SendMsgManager msg, out string outFile)
        {
            return PdfToOther.PdfToTxt(from, range, pwd, toPath, ".txt", msg, out outFile);
        }

        /// <summary>Writes the pages of the range with save (name + suffix).</summary>
        internal static int Write(string from, string range, string pwd, string toPath, string suffix, Action<DraneZo.Document, string> save, out string outFile)
        {
            string target = WorkerFiles.OutFile(from, toPath, suffix);
            outFile = "";
            int ret = WorkerFiles.Run(from, () =>
            {
                var part = WorkerFiles.Select(new DraneZo.Document(from, pwd ?? ""), range);
                if (part == null)
                    return WorkerFiles.BadRange;
                save(part, target);
                return WorkerFiles.Ok;
            });
            if (ret == WorkerFiles.Ok)
                outFile = target;
            return ret;
        }
    }
}

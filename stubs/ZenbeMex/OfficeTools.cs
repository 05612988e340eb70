// Stand-in helper shared (as a linked source file) by the stand-ins for the word-processing library
// "ZenbeMex", the spreadsheet library "Aspose.Cells", the presentation library "Aspose.Slides", the
// diagram library "Aspose.Diagram" and Word's, Excel's and PowerPoint's interop assemblies.
// It hands the conversion work on to programs from Debian packages: LibreOffice headless
// (soffice --convert-to) and poppler-utils (pdfinfo, pdftoppm, pdfseparate, pdfunite).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace OfficeStandIn
{
    internal static class OfficeTools
    {
        static readonly object LibreOfficeLock = new object();

        /// <summary>A fresh folder under the system temp folder.</summary>
        internal static string NewTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "officestandin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        internal static void DeleteDir(string dir)
        {
            try { if (dir != null && Directory.Exists(dir)) Directory.Delete(dir, true); } catch { }
        }

        /// <summary>Runs a program and returns its standard output; throws when it exits with an error.</summary>
        internal static string Run(string program, IEnumerable<string> args, int timeoutMs = 300000, bool allowFailure = false)
        {
            var psi = new ProcessStartInfo(program, string.Join(" ", args.Select(Quote)))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                CreateNoWindow = true,
            };
            Process p;
            try
            {
                p = Process.Start(psi);
            }
            catch (Exception e)
            {
                throw new InvalidOperationException("Cannot start '" + program + "': " + e.Message, e);
            }
            using (p)
            {
                var err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                if (!p.WaitForExit(timeoutMs))
                {
                    try { p.Kill(); } catch { }
                    throw new TimeoutException(program + " did not finish in time");
                }
                p.WaitForExit();
                if (p.ExitCode != 0 && !allowFailure)
                    throw new InvalidOperationException(program + " failed (" + p.ExitCode + "): " + err.Result.Trim());
                return output;
            }
        }

        static string Quote(string a)
        {
            if (a.Length > 0 && a.IndexOfAny(new[] { ' ', '"', '\t', '\'' }) < 0) return a;
            return "\"" + a.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        /// <summary>
        /// Converts a file with LibreOffice headless. <paramref name="target"/> is what soffice's
        /// --convert-to takes ("pdf", "docx:MS Word 2007 XML", ...). Returns the path of the file
        /// written into <paramref name="outDir"/>.
        /// </summary>
        internal static string Convert(string inFile, string target, string outDir, string inFilter = null)
        {
            string ext = target.Split(':')[0];
            Directory.CreateDirectory(outDir);
            string expected = Path.Combine(outDir, Path.GetFileNameWithoutExtension(inFile) + "." + ext);
            if (File.Exists(expected)) File.Delete(expected);
            string profile = Profile();
            var args = new List<string> { "-env:UserInstallation=file://" + profile, "--headless", "--invisible", "--nologo", "--norestore", "--nolockcheck" };
            if (inFilter != null) args.Add("--infilter=" + inFilter);
            args.AddRange(new[] { "--convert-to", target, "--outdir", outDir, inFile });
            // One LibreOffice instance per profile at a time.
            lock (LibreOfficeLock)
            {
                string output = Run(SofficePath(), args, 600000, true);
                if (!File.Exists(expected))
                    throw new InvalidOperationException("LibreOffice could not convert '" + Path.GetFileName(inFile) + "' to " + ext + ". " + output.Trim());
            }
            return expected;
        }

        static string _profile;

        /// <summary>This process's LibreOffice profile folder, removed when the process ends.</summary>
        static string Profile()
        {
            if (_profile == null)
            {
                _profile = Path.Combine(Path.GetTempPath(), "officestandin-lo-" + Environment.UserName + "-" + Process.GetCurrentProcess().Id);
                AppDomain.CurrentDomain.ProcessExit += (s, e) => DeleteDir(_profile);
            }
            return _profile;
        }

        static string SofficePath()
        {
            string env = Environment.GetEnvironmentVariable("SOFFICE");
            if (!string.IsNullOrEmpty(env)) return env;
            foreach (var p in new[] { "/usr/bin/soffice", "/usr/lib/libreoffice/program/soffice" })
                if (File.Exists(p)) return p;
            return "soffice";
        }

        /// <summary>Number of pages of a PDF file (pdfinfo).</summary>
        internal static int PdfPageCount(string pdf)
        {
            string info = Run("pdfinfo", new[] { pdf });
            var m = Regex.Match(info, @"^Pages:\s+(\d+)", RegexOptions.Multiline);
            if (!m.Success) throw new InvalidOperationException("pdfinfo gave no page count for " + pdf);
            return int.Parse(m.Groups[1].Value);
        }

        /// <summary>Size of a page of a PDF in points (pdfinfo).</summary>
        internal static SizeF PdfPageSize(string pdf, int page)
        {
            string info = Run("pdfinfo", new[] { "-f", page.ToString(), "-l", page.ToString(), pdf });
            var m = Regex.Match(info, @"size:\s+([\d.]+) x ([\d.]+) pts", RegexOptions.Multiline);
            if (!m.Success) throw new InvalidOperationException("pdfinfo gave no page size for " + pdf);
            return new SizeF(float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture),
                             float.Parse(m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Renders one page (1-based) of a PDF with pdftoppm into a bitmap, at the given dpi or
        /// scaled to the given pixel size.
        /// </summary>
        internal static Bitmap RenderPdfPage(string pdf, int page, float dpi, int width = 0, int height = 0, bool transparent = false)
        {
            string dir = NewTempDir();
            try
            {
                string root = Path.Combine(dir, "page");
                var args = new List<string> { "-f", page.ToString(), "-l", page.ToString(), "-singlefile", "-png" };
                if (width > 0 && height > 0)
                {
                    args.AddRange(new[] { "-scale-to-x", width.ToString(), "-scale-to-y", height.ToString() });
                }
                else
                {
                    args.AddRange(new[] { "-r", dpi.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) });
                }
                args.Add(pdf);
                args.Add(root);
                Run("pdftoppm", args);
                using (var img = Image.FromFile(root + ".png"))
                {
                    return new Bitmap(img);
                }
            }
            finally
            {
                DeleteDir(dir);
            }
        }

        /// <summary>Writes the listed pages (1-based, any order, repeats allowed) of PDFs into one PDF.</summary>
        internal static void PickPdfPages(IList<KeyValuePair<string, int>> pages, string outPdf)
        {
            string dir = NewTempDir();
            try
            {
                var parts = new List<string>();
                for (int i = 0; i < pages.Count; i++)
                {
                    string part = Path.Combine(dir, "p" + i + ".pdf");
                    Run("pdfseparate", new[] { "-f", pages[i].Value.ToString(), "-l", pages[i].Value.ToString(), pages[i].Key, part });
                    parts.Add(part);
                }
                if (parts.Count == 1)
                {
                    File.Copy(parts[0], outPdf, true);
                    return;
                }
                var args = new List<string>(parts) { outPdf };
                Run("pdfunite", args);
            }
            finally
            {
                DeleteDir(dir);
            }
        }

        /// <summary>Saves a bitmap in the named format ("bmp", "jpeg", "png", "gif", "tiff", "emf", "wmf").</summary>
        internal static void SaveBitmap(Bitmap bmp, Stream stream, string format, int jpegQuality = 0)
        {
            switch (format)
            {
                case "jpeg":
                case "jpg":
                    if (jpegQuality > 0)
                    {
                        var codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
                        using (var ps = new EncoderParameters(1))
                        {
                            ps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)jpegQuality);
                            bmp.Save(stream, codec, ps);
                        }
                    }
                    else bmp.Save(stream, ImageFormat.Jpeg);
                    break;
                case "png": bmp.Save(stream, ImageFormat.Png); break;
                case "gif": bmp.Save(stream, ImageFormat.Gif); break;
                case "tiff":
                case "tif": bmp.Save(stream, ImageFormat.Tiff); break;
                case "bmp": bmp.Save(stream, ImageFormat.Bmp); break;
                default:
                    // No metafile encoder is at hand: the page is kept as a PNG picture.
                    bmp.Save(stream, ImageFormat.Png); break;
            }
        }

        /// <summary>Reads a stream whole.</summary>
        internal static byte[] ReadAll(Stream s)
        {
            if (s is MemoryStream ms0) return ms0.ToArray();
            using (var ms = new MemoryStream())
            {
                s.CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>Guesses an office file's extension from its first bytes.</summary>
        internal static string SniffExtension(byte[] data, string zipKind)
        {
            if (data.Length >= 4 && data[0] == 0x50 && data[1] == 0x4B) return zipKind;
            if (data.Length >= 8 && data[0] == 0xD0 && data[1] == 0xCF && data[2] == 0x11 && data[3] == 0xE0) return null;
            if (data.Length >= 4 && data[0] == '%' && data[1] == 'P' && data[2] == 'D' && data[3] == 'F') return "pdf";
            string head = Encoding.UTF8.GetString(data, 0, Math.Min(data.Length, 512)).TrimStart('\uFEFF', ' ', '\r', '\n', '\t');
            if (head.StartsWith("{\\rtf")) return "rtf";
            string lower = head.ToLowerInvariant();
            if (lower.StartsWith("mime-version") || lower.Contains("content-type: multipart")) return "mht";
            if (lower.StartsWith("<!doctype html") || lower.StartsWith("<html") || lower.Contains("<html")) return "html";
            if (lower.StartsWith("<?xml")) return "xml";
            return "txt";
        }
    }
}

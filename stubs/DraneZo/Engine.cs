// Stand-in for the PDF library "DraneZo": internal helpers that hand the work on to
// PDFsharp (fonts), poppler-utils (pdftoppm/pdftotext/pdftohtml, started as processes),
// libtiff-tools (tiffcp) and LibreOffice headless (soffice: conversions, EMF).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using PdfSharp.Fonts;

namespace DraneZo
{
    internal static class Engine
    {
        static bool fontsReady;
        static readonly object fontLock = new object();

        /// <summary>Makes PDFsharp find fonts on this machine (through fontconfig's fc-match).</summary>
        internal static void EnsureFonts()
        {
            lock (fontLock)
            {
                if (fontsReady) return;
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new SystemFontResolver();
                fontsReady = true;
            }
        }

        internal static string FindFontFile(string family, bool bold, bool italic)
        {
            if (family != null && family.IndexOf('/') >= 0 && File.Exists(family)) return family;
            string style = bold && italic ? ":bold:italic" : bold ? ":bold" : italic ? ":italic" : "";
            string file = null;
            try
            {
                var r = Run("fc-match", new[] { "-f", "%{file}", (family ?? "sans") + style + ":fontformat=TrueType" }, null, 20000);
                if (r.Item1 == 0) file = r.Item2.Trim();
            }
            catch { }
            if (string.IsNullOrEmpty(file) || !File.Exists(file) || !file.EndsWith(".ttf", StringComparison.OrdinalIgnoreCase))
            {
                string dir = "/usr/share/fonts/truetype/dejavu/";
                string name = bold && italic ? "DejaVuSans-BoldOblique.ttf" : bold ? "DejaVuSans-Bold.ttf" : italic ? "DejaVuSans-Oblique.ttf" : "DejaVuSans.ttf";
                file = Path.Combine(dir, name);
                if (!File.Exists(file))
                    file = Directory.Exists("/usr/share/fonts") ? Directory.GetFiles("/usr/share/fonts", "*.ttf", SearchOption.AllDirectories).FirstOrDefault() : null;
            }
            return file;
        }

        sealed class SystemFontResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                string file = FindFontFile(familyName, isBold, isItalic);
                if (file == null) return null;
                return new FontResolverInfo(file);
            }

            public byte[] GetFont(string faceName)
            {
                return File.ReadAllBytes(faceName);
            }
        }

        /// <summary>Starts a program and waits; returns exit code, stdout, stderr.</summary>
        internal static Tuple<int, string, string> Run(string exe, IEnumerable<string> args, string workDir, int timeoutMs = 600000)
        {
            var psi = new ProcessStartInfo(exe, string.Join(" ", args.Select(Quote)))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                CreateNoWindow = true,
            };
            if (workDir != null) psi.WorkingDirectory = workDir;
            using (var p = Process.Start(psi))
            {
                var so = p.StandardOutput.ReadToEndAsync();
                var se = p.StandardError.ReadToEndAsync();
                if (!p.WaitForExit(timeoutMs))
                {
                    try { p.Kill(); } catch { }
                    throw new PdfException(exe + " did not finish in time");
                }
                p.WaitForExit();
                return Tuple.Create(p.ExitCode, so.Result, se.Result);
            }
        }

        static string Quote(string a)
        {
            if (a.Length > 0 && a.IndexOfAny(new[] { ' ', '"', '\'', '\t' }) < 0) return a;
            return "\"" + a.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        internal static string NewTempDir()
        {
            string d = Path.Combine(Path.GetTempPath(), "dranezo-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }

        internal static void DeleteDir(string d)
        {
            try { Directory.Delete(d, true); } catch { }
        }

        /// <summary>Renders one page (1-based) of a PDF file with poppler's pdftoppm.</summary>
        internal static byte[] RenderPage(string pdfPath, int pageNumber, int dpiX, int dpiY, string format, int jpegQuality, string dir)
        {
            var args = new List<string> { "-f", pageNumber.ToString(), "-l", pageNumber.ToString(), "-rx", dpiX.ToString(), "-ry", dpiY.ToString(), "-singlefile" };
            string ext;
            switch (format)
            {
                case "jpeg": args.Add("-jpeg"); args.Add("-jpegopt"); args.Add("quality=" + Math.Max(1, Math.Min(100, jpegQuality))); ext = ".jpg"; break;
                case "tiff": args.Add("-tiff"); ext = ".tif"; break;
                default: args.Add("-png"); ext = ".png"; break;
            }
            string outBase = Path.Combine(dir, "page" + pageNumber + "-" + Guid.NewGuid().ToString("N"));
            args.Add(pdfPath);
            args.Add(outBase);
            var r = Run("pdftoppm", args, dir);
            if (r.Item1 != 0 || !File.Exists(outBase + ext))
                throw new PdfException("pdftoppm failed: " + r.Item3.Trim());
            byte[] data = File.ReadAllBytes(outBase + ext);
            File.Delete(outBase + ext);
            return data;
        }

        internal static string Soffice()
        {
            foreach (var c in new[] { "/usr/bin/soffice", "/usr/bin/libreoffice", "/usr/lib/libreoffice/program/soffice" })
                if (File.Exists(c)) return c;
            return "soffice";
        }

        /// <summary>PDF to an office format with LibreOffice headless (its PDF import filter).</summary>
        internal static byte[] ConvertWithOffice(byte[] pdf, string importFilter, string targetExt)
        {
            string dir = NewTempDir();
            try
            {
                string input = Path.Combine(dir, "input.pdf");
                File.WriteAllBytes(input, pdf);
                string profile = "file://" + Path.Combine(dir, "profile");
                var r = Run(Soffice(), new[] { "-env:UserInstallation=" + profile, "--headless", "--infilter=" + importFilter, "--convert-to", targetExt, "--outdir", dir, input }, dir);
                string output = Path.Combine(dir, "input." + targetExt.Split(':')[0]);
                if (!File.Exists(output))
                    throw new PdfException("LibreOffice could not convert the PDF: " + r.Item3.Trim() + r.Item2.Trim());
                return File.ReadAllBytes(output);
            }
            finally { DeleteDir(dir); }
        }

        /// <summary>Any file LibreOffice opens, converted to targetExt.</summary>
        internal static byte[] ConvertFile(byte[] data, string inputName, string targetExt)
        {
            string dir = NewTempDir();
            try
            {
                string input = Path.Combine(dir, inputName);
                File.WriteAllBytes(input, data);
                var r = Run(Soffice(), new[] { "-env:UserInstallation=file://" + Path.Combine(dir, "profile"), "--headless", "--convert-to", targetExt, "--outdir", dir, input }, dir);
                string output = Path.Combine(dir, Path.GetFileNameWithoutExtension(inputName) + "." + targetExt.Split(':')[0]);
                if (!File.Exists(output))
                    throw new PdfException("LibreOffice could not convert " + inputName + ": " + r.Item3.Trim() + r.Item2.Trim());
                return File.ReadAllBytes(output);
            }
            finally { DeleteDir(dir); }
        }

        internal static byte[] ReadAll(Stream s)
        {
            if (s.CanSeek) s.Position = 0;
            var ms = new MemoryStream();
            s.CopyTo(ms);
            return ms.ToArray();
        }
    }
}

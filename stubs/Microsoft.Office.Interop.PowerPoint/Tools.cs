// Stand-in helper for the PowerPoint interop stand-in: starts LibreOffice headless (soffice) and
// poppler-utils (pdfinfo, pdftoppm) as processes.
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.PowerPoint
{
    internal static class Tools
    {
        private static readonly string Profile = Path.Combine(Path.GetTempPath(), "ppt-standin-lo-" + Process.GetCurrentProcess().Id);

        public static string Run(string exe, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(exe, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                CreateNoWindow = true
            };
            using (Process process = Process.Start(info))
            {
                string stderr = null;
                System.Threading.Thread reader = new System.Threading.Thread(() => stderr = process.StandardError.ReadToEnd());
                reader.Start();
                string stdout = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                reader.Join();
                if (process.ExitCode != 0)
                {
                    throw new COMException(exe + " failed (" + process.ExitCode + "): " + stderr);
                }
                return stdout;
            }
        }

        /// <summary>Converts a document with LibreOffice into outDir; returns the new file's path.</summary>
        public static string Convert(string source, string format, string outDir)
        {
            Directory.CreateDirectory(outDir);
            string soffice = File.Exists("/usr/bin/soffice") ? "/usr/bin/soffice" : "soffice";
            Run(soffice, string.Format("-env:UserInstallation=file://{0} --headless --norestore --convert-to {1} --outdir \"{2}\" \"{3}\"", Profile, format, outDir, source));
            string result = Path.Combine(outDir, Path.GetFileNameWithoutExtension(source) + "." + format.Split(':')[0]);
            if (!File.Exists(result))
            {
                throw new COMException("PowerPoint could not open or convert " + source);
            }
            return result;
        }

        /// <summary>True for a zip package (.pptx, .odp) or an OLE compound file (.ppt).</summary>
        public static bool IsPresentationPackage(string path)
        {
            byte[] head = new byte[4];
            using (FileStream stream = File.OpenRead(path))
            {
                if (stream.Read(head, 0, 4) < 4) return false;
            }
            return (head[0] == 0x50 && head[1] == 0x4B) || (head[0] == 0xD0 && head[1] == 0xCF && head[2] == 0x11 && head[3] == 0xE0);
        }

        public static int PageCount(string pdf)
        {
            Match match = Regex.Match(Run("pdfinfo", "\"" + pdf + "\""), @"^Pages:\s+(\d+)", RegexOptions.Multiline);
            return match.Success ? int.Parse(match.Groups[1].Value) : 0;
        }

        /// <summary>Renders one page (1-based) of a PDF into fileName as JPEG or PNG, at 96 dpi.</summary>
        public static void RenderPage(string pdf, int page, string fileName, bool jpeg)
        {
            string prefix = Path.Combine(Path.GetDirectoryName(pdf), "page" + page + Guid.NewGuid().ToString("N"));
            Run("pdftoppm", string.Format("-f {0} -l {0} -r 96 -singlefile {1} \"{2}\" \"{3}\"", page, jpeg ? "-jpeg" : "-png", pdf, prefix));
            string produced = prefix + (jpeg ? ".jpg" : ".png");
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
            File.Move(produced, fileName);
        }
    }

    public class COMException : System.Runtime.InteropServices.COMException
    {
        public COMException(string message) : base(message) { }
    }
}

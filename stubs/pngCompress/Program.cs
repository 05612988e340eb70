// Stand-in for the outside PNG compressor "pngCompress.exe" (pngquant-style arguments such as
// "-f -o out.png --quality 60 in.png"). The arguments are handed on unchanged to Debian's pngquant
// and its exit code is returned.
using System;
using System.Diagnostics;
using System.Linq;

namespace pngCompress
{
    static class Program
    {
        static int Main(string[] args)
        {
            var psi = new ProcessStartInfo("pngquant", string.Join(" ", args.Select(Quote)))
            {
                UseShellExecute = false,
            };
            try
            {
                using (var p = Process.Start(psi))
                {
                    p.WaitForExit();
                    return p.ExitCode;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("pngCompress: cannot start pngquant: " + e.Message);
                return 2;
            }
        }

        static string Quote(string a)
        {
            if (a.Length > 0 && a.IndexOfAny(new[] { ' ', '"', '\t' }) < 0) return a;
            return "\"" + a.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}

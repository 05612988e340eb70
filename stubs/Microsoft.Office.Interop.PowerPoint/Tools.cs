// Stand-in helper for the PowerPoint interop stand-in: recognises presentation files and renders
// a PDF page with poppler-utils' pdftoppm (through the shared OfficeTools).
using System;
using System.IO;

namespace Microsoft.Office.Interop.PowerPoint
{
    internal static class Tools
    {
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

        /// <summary>Renders one page (1-based) of a PDF into fileName as JPEG or PNG, at 96 dpi.</summary>
        public static void RenderPage(string pdf, int page, string fileName, bool jpeg)
        {
            string prefix = Path.Combine(Path.GetDirectoryName(pdf), "page" + page + Guid.NewGuid().ToString("N"));
            OfficeStandIn.OfficeTools.Run("pdftoppm", new[] { "-f", page.ToString(), "-l", page.ToString(), "-r", "96", "-singlefile", jpeg ? "-jpeg" : "-png", pdf, prefix });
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

// Stand-in for the diagram library "Aspose.Diagram": a Visio drawing that is converted to PDF by
// LibreOffice headless (soffice --convert-to pdf). The licence class accepts no licence.
using System;
using System.IO;

namespace Aspose.Diagram
{
    public enum SaveFileFormat { Pdf = 0, Vsdx = 1 }

    public class License
    {
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("The licence is invalid.");
        }

        public void SetLicense(string licenseName)
        {
            throw new InvalidOperationException("The licence is invalid: " + licenseName);
        }
    }

    public class Diagram
    {
        readonly string fileName;

        public Diagram(string fileName)
        {
            if (!File.Exists(fileName)) throw new FileNotFoundException("The drawing was not found.", fileName);
            this.fileName = Path.GetFullPath(fileName);
        }

        public void Save(string fileName, SaveFileFormat format)
        {
            if (format != SaveFileFormat.Pdf) throw new NotSupportedException("Saving as " + format + " is not available.");
            string dir = Path.Combine(Path.GetTempPath(), "diagram" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string pdf = OfficeStandIn.OfficeTools.Convert(this.fileName, "pdf", dir);
                File.Copy(pdf, fileName, true);
            }
            finally
            {
                try { Directory.Delete(dir, true); } catch (IOException) { }
            }
        }
    }
}

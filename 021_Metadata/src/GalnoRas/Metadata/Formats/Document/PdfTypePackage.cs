/*
 * PDF file type package: the base receives FileFormat.Pdf and a fixed tag-name string, and the
 * version is stored under its own tag.
 */
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Document
{
    public class PdfTypePackage : FileTypePackage
    {
        internal PdfTypePackage(string version, string mimeType)
            : base(FileFormat.Pdf, StringTable.GetTagName(-510286735), mimeType)
        {
            // The setter is private, so only this constructor sets Version.
            Version = version;
        }

        /// <summary>
        /// Gets the PDF version.
        /// </summary>
        public string Version
        {
            get { return GetValue(StringTable.GetTagName(-510286773)).ToClass<string>(); }
            private set { SetValue(StringTable.GetTagName(-510286773), (object)value); }
        }
    }
}

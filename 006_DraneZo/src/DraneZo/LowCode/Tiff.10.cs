using System.Linq;
using DraneZo.Devices;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides operation for generating image in TIFF format from PDF document file
    /// </summary>
    public sealed class Tiff : PdfToImage
    {
        /// <summary>
        /// Given in lower case, without a leading dot.
        /// </summary>
        internal override string GetFileExtension()
        {
            return "tiff";
        }

        internal override void SetDocumentFormat(Document document)
        {
            document.SetDocumentFormat(DocumentFormat.Tiff);
        }
    }
}

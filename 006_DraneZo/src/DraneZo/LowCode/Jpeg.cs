/*
 * Supplies the JPEG specifics for the PdfToImage base: the extension string and the Jpeg
 * processing flag set on each document.
 */
using DraneZo.Devices;

namespace DraneZo.LowCode
{
    /// <summary>
    /// PDF to JPEG converter
    /// </summary>
    public sealed class Jpeg : PdfToImage
    {
        #region Overrided members

        internal override string GetFileExtension()
        {
            // The literal has no leading dot.
            return "jpeg";
        }

        internal override void ConfigureDocument(Document pdfDocument)
        {
            pdfDocument.SetProcessingFlag(ProcessingFlags.Jpeg);
        }

        #endregion
    }
}

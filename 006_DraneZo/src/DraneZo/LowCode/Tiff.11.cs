/*
 * Specializes the image plugin for TIFF output by giving its format name and putting the loaded
 * document into TIFF processing mode.
 */
using DraneZo.Devices;

namespace DraneZo.LowCode
{
    /// <summary>
    /// A TIFF converter plugin.
    /// </summary>
    public sealed class Tiff : PdfToImage
    {
        internal override string GetFormatName()
        {
            return ResourceStrings.PdfToTiff;
        }

        internal override void ConfigureDocument(Document document)
        {
            document.SetProcessingMode(DocumentProcessingMode.Tiff);
        }
    }
}

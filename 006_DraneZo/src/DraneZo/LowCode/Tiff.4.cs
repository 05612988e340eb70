/*
 * Image conversion variant of PdfToImage that names outputs with a .tiff extension and marks each
 * configured document with ProcessingFlags.Image.
 */
namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents Tiff Document
    /// </summary>
    public sealed class Tiff : PdfToImage
    {
        internal override string GetOutputExtension()
        {
            return ".tiff";
        }

        #region Overrides of PdfToImage

        internal override void ConfigureDocument(Document document)
        {
            document.hdil(ProcessingFlags.Image);
        }

        #endregion
    }
}

/*
 * Sets up PdfToImage conversion for TIFF, supplying the file extension and bumping the document
 * version with the Tiff action.
 */
namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents the class TIFF
    /// </summary>
    public sealed class Tiff : PdfToImage
    {
        internal override string GetFileExtension()
        {
            return ResourceStrings.TifConversionOperationName;
        }

        internal override void ConfigureDocument(Document doc)
        {
            doc.IncreaseVersion(DocumentAction.Tiff);
        }
    }
}

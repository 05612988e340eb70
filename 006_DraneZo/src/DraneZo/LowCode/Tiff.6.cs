/*
 * Conversion to TIFF images: supplies the "ToTIFF" key and sets the Tiff option on the document it
 * is given.
 */
namespace DraneZo.LowCode
{
    public sealed class Tiff : PdfToImage
    {
        internal override string GetImageExtension()
        {
            return "ToTIFF";
        }

        internal override void ApplyDocumentSettings(Document document)
        {
            document.SetDocumentOption(DocumentOption.Tiff);
        }
    }
}

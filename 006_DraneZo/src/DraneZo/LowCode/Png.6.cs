/*
 * Selects PNG output for the image conversion base: files get a .png extension, and the document
 * is prepared with the PngConversion option before rendering.
 */
namespace DraneZo.LowCode
{
    /// <summary>
    /// Вывод в Png-конвертацию
    /// </summary>
    public sealed class Png : PdfToImage
    {
        internal override string GetImageExtension()
        {
            return ".png";
        }

        internal override void ApplyDocumentSettings(Document document)
        {
            document.SetDocumentOption(DocumentOption.PngConversion);
        }
    }
}

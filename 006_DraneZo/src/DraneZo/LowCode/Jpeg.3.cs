/*
 * Supplies the JPEG output extension and the Jpeg FreeMemory setting that the PdfToImage base uses
 * when converting PDF pages.
 */
namespace DraneZo.LowCode
{
    /// <summary>
    /// Converts PDF to JPEG.
    /// </summary>
    public sealed class Jpeg : PdfToImage
    {
        internal override string GetOutputExtension()
        {
            return StringDecryptor.GetString(-1479883341);
        }

        internal override void ConfigureDocument(Document document)
        {
            document.FreeMemory(ProcessingFlags.Jpeg);
        }
    }
}

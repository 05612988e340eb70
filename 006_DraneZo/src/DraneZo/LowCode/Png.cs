/*
 * Gives PdfToImage the ".png" extension and a flag set using RenderInvisibleText in place of
 * Remove_OF.
 */
namespace DraneZo.LowCode
{
    public sealed class Png : PdfToImage
    {
        internal override string GetFileExtension() { return ".png"; }

        internal override void ConfigureDocument(Document document)
        {
            document.RemoveAutoProcessTextOption(ProcessingFlags.Remove_OCG | ProcessingFlags.Remove_OC | ProcessingFlags.RenderInvisibleText);
        }
    }
}

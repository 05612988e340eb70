/*
 * Renders PDF pages to ".png" images, preparing the document with JpegImages memory optimization
 * instead of the base class's Fonts setting.
 */
namespace DraneZo.LowCode;

public sealed class Png : PdfToImage
{
    internal override string GetFileExtension()
    {
        return ".png";
    }

    internal override void ApplyDocumentSettings(Document doc)
    {
        doc.InitilizeMemoryOptimization(ConversionMode2.JpegImages);
    }
}

/*
 * A PdfToImage plugin that supplies its label and marks a loaded document for the PdfToJpeg editor
 * option.
 */
using DraneZo.Devices;

namespace DraneZo.LowCode
{
    public sealed class Jpeg : PdfToImage
    {
        internal override string GetImageExtension()
        {
            return "PDF to JPEG";
        }

        internal override void ApplyDocumentSettings(Document document)
        {
            document.CheckLoadedWithEditor(DocumentOption.PdfToJpeg);
        }
    }
}

/*
 * JPEG page-to-image plugin: supplies the "JPEG" output extension and sets the Jpeg operation flag
 * on a document passed to it.
 */
using DraneZo.Devices;

namespace DraneZo.LowCode
{
    public sealed class Jpeg : PdfToImage
    {
        internal override string GetOutputExtension()
        {
            return "JPEG";
        }

        internal override void ApplyDocumentSettings(Document doc)
        {
            doc.SetOperationFlag(DocumentFlag.Jpeg);
        }
    }
}

/*
 * JPEG conversion plugin named JpegDevice; its Optimize step opens the document in Rendering mode.
 */
using DraneZo.Devices;

namespace DraneZo.Plugins
{
    public sealed class Jpeg : PdfToImage
    {
        internal override string GetOperationName() => "JpegDevice";
        internal override void Optimize(Document document)
        {
            document.OpenSavingWithoutResources(DocumentOpenMode.Rendering);
        }
    }
}

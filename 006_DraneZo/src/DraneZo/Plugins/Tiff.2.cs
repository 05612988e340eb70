/*
 * Image conversion to TIFF: supplies the "tiff" file extension and stamps the document with the
 * Tiff assembly info.
 */
namespace DraneZo.Plugins
{
    using DraneZo.Devices;

    public sealed class Tiff : PdfToImage
    {
        internal override string GetFileExtension()
        {
            return "tiff";
        }

        internal override void FormatDocument(Document document)
        {
            document.SetAssemblyInfo(AssemblyInfo.Tiff);
        }
    }
}

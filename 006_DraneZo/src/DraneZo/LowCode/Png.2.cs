/*
 * Produces PNG output: files get the ".png" extension, the document is opened with the PNG
 * conversion flag, and pages are rendered by a PngDevice.
 */
namespace DraneZo.LowCode
{
    /// <exclude />
    public sealed class Png : PdfToImage
    {
        internal override string GetFileExtension()
        {
            return ".png";
        }

        internal override void PostProcessDocument(Document pdfDocument)
        {
            pdfDocument.ApplyFlags(DocumentFlags.PngConversion);
        }
    }

    /// <exclude />
    public sealed class PngOptions : PdfToImageOptions
    {
        /// <exclude />
        public override string OperationName
        { get { return "pdfToPng"; } }

        internal override DraneZo.Devices.PageDevice GetPageDevice()
        {
            // A resolution of zero or below falls back to 300, so a new options object renders at
            // 300.
            return new DraneZo.Devices.PngDevice(new DraneZo.Devices.Resolution(OutputResolution <= 0 ? defaultOutputImageResolution : OutputResolution));
        }
    }
}

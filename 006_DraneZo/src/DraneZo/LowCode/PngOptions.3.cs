using DraneZo.Devices;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for converting pdf to image
    /// </summary>
    public sealed class PngOptions : PdfToImageOptions
    {
        /// <summary>
        /// Name operation
        /// </summary>
        public override string OperationName => Operations.OPERATION_PDF_TO_PNG;

        internal override PageDevice CreatePageDevice()
        {
            // A non-positive resolution, including the default 0, falls back to 300.
            return new PngDevice(new Resolution(OutputResolution > 0 ? OutputResolution : defaultOutputImageResolution));
        }
    }
}

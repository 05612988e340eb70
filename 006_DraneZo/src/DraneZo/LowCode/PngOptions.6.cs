using DraneZo.Devices;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for Png serialization.
    /// </summary>
    public sealed class PngOptions : PdfToImageOptions
    {
        #region Public Properties

        /// <summary>
        /// Gets the predefined name of the operation.
        /// </summary>
        /// <value>The name of the operation.</value>
        public override string OperationName => CreateOperationResult.PDFToPNG;
        #endregion Public Properties

        #region Internal Methods
        internal override PageDevice GetPdfDevice()
        {
            // Non-positive resolutions fall back to the default. For example, 0 gives 300 dpi and
            // 150 stays 150 dpi.
            return new PngDevice(new Resolution(OutputResolution > 0 ? OutputResolution : defaultOutputImageResolution));
        }
        #endregion Internal Methods
    }
}

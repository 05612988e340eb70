namespace DraneZo.LowCode
{
    /// <summary>
    /// Converts a PDF page to a JPEG image.
    /// </summary>
    public sealed class JpegOptions : PdfToImageOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JpegOptions"/> class.
        /// </summary>
        public JpegOptions()
        {

        }

        /// <inheritdoc />
        public override string OperationName => "PDFPageToJPG";

        /// <summary>
        /// Image quality.
        /// </summary>
        public int Quality { get; set; } = 100;

        internal override DraneZo.Devices.PageDevice GetDevice()
        {
            // Zero or negative values fall back to the default. For example, 0 gives
            // defaultOutputImageResolution, while 150 gives 150 DPI.
            var outputImageResolution = OutputResolution > 0
                                            ? OutputResolution
                                            : defaultOutputImageResolution;

            Devices.Resolution resolution = new Devices.Resolution(outputImageResolution);
            DraneZo.Devices.JpegDevice result = new(resolution, Quality);
            return result;
        }
    }
}

using DraneZo.Devices;



namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for JPEG plugin <see cref="Jpeg" />.
    /// </summary>
    public sealed class JpegOptions : PdfToImageOptions
    {
        /// <summary>
        /// Quality defaults to 100 and is passed to JpegDevice without a range check.
        /// </summary>
        private int quality = 100;

        /// <inheritdoc />
        public override string OperationName => StringDecryptor.GetString(-1480142382);

        /// <summary>
        /// A non-positive OutputResolution falls back to defaultOutputImageResolution. For example,
        /// 0 or -5 both use the default.
        /// </summary>
        internal override PageDevice CreatePageDevice()
        {
            return new JpegDevice(
                new Resolution(
                    OutputResolution > 0
                        ? OutputResolution
                        : defaultOutputImageResolution), Quality);
        }

        /// <summary>
        /// Gets or sets the quality of the JPEG image.
        /// </summary>
        public int Quality
        {
            get { return quality; }
            set { quality = value; }
        }
    }
}

namespace DraneZo.LowCode
{
    #region Enums

    #endregion

    #region Delegates

    #endregion

    #region Public abstract classes

    #endregion

    #region Public sealed classes

    /// <summary>
    /// Represents PDF to Jpeg image conversion.
    /// </summary>
    public sealed class Jpeg : PdfToImage
    {
        /// <inheritdoc/>
        internal override string GetFileExtension() => "jpeg";

        /// <summary>
        /// Called with the document about to be rendered, so its processing level is Jpeg.
        /// </summary>
        internal override void ConfigureDocument(Document document)
        {
            document.SetProcessingLevel(ProcessingLevel.Jpeg);
        }
    }

    /// <summary>
    /// Represents Jpeg options for conversion into Pdf format
    /// </summary>
    public sealed class JpegOptions : PdfToImageOptions
    {
        /// <summary>
        /// Default 100. When the JpegDevice is created, an OutputResolution of zero or below falls
        /// back to defaultOutputImageResolution.
        /// </summary>
        private int m_quality = 100;

        /// Creates an instance of <see cref="JpegOptions"/>
        public JpegOptions()
            : base()
        {

        }

        /// <inheritdoc/>
        public override string OperationName => GlobalLocalization.Resource.PdfToJpegOperationName;


        /// <inheritdoc/>
        internal override DraneZo.Devices.PageDevice CreatePageDevice() => new DraneZo.Devices.JpegDevice(new DraneZo.Devices.Resolution((this.OutputResolution <= 0 ? defaultOutputImageResolution : this.OutputResolution)), this.Quality);

        /// <summary>
        /// Gets or sets the desired quality of output Jpeg Images.
        /// </summary>
        public int Quality
        {
            // No range check. The value is passed unchanged to the JpegDevice.
            get => this.m_quality;
            set => this.m_quality = value;
        }

    }


    #endregion

    #region Internal sealed classes

    #endregion
}

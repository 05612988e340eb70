namespace DraneZo.LowCode
{
    /// <summary>
    /// Convert OFD to PDF.
    /// </summary>
    public class OfdToPdfOptions : PdfConverterOptions
    {
        private OfdLoadOptions _ofdLoadOptions;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfdToPdfOptions"/> class.
        /// </summary>
        public OfdToPdfOptions()
        {
            // Starts with default OfdLoadOptions, so the property is non-null unless a caller sets
            // it to null.
            OfdLoadOptions = new OfdLoadOptions();
        }

        /// <inheritdoc />
        public override string OperationName => "OfdToPdf";

        /// <summary>
        /// Gets or sets the <see cref="OfdLoadOptions"/> used for the OFD to PDF conversion.
        /// </summary>
        public OfdLoadOptions OfdLoadOptions { get => _ofdLoadOptions; set => _ofdLoadOptions = value; }
    }
}

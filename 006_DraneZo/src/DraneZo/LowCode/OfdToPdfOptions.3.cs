namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for converting OFD to Pdf
    /// </summary>
    public class OfdToPdfOptions : PdfConverterOptions
    {
        private OfdLoadOptions ofdLoadOptions;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfdToPdfOptions"/> class.
        /// </summary>
        public OfdToPdfOptions()
        {
            // Set through the property, so a new options object always starts with default OFD
            // load options.
            OfdLoadOptions = new OfdLoadOptions();
        }

        /// <inheritdoc />
        public override string OperationName => StringDecryptor.GetString(-1480142643);

        /// <summary>
        /// Gets or sets the load options specific to reading OFD.
        /// </summary>
        public OfdLoadOptions OfdLoadOptions
        {
            get { return ofdLoadOptions; }
            set { ofdLoadOptions = value; }
        }
    }
}

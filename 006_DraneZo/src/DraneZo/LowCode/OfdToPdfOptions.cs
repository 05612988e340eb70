using DraneZo;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Conversion from OFD into PDF options
    /// </summary>
    public class OfdToPdfOptions : PdfConverterOptions
    {
        public override string OperationName => StringResource.OfdConversion;
        /// <summary>
        /// A new instance is created in the constructor, so this is not null unless a caller sets
        /// it to null.
        /// </summary>
        private OfdLoadOptions ofdLoadOptions;
        public OfdToPdfOptions()
        {
            this.OfdLoadOptions = new OfdLoadOptions();
        }

        /// <summary>
        /// Gets or sets options for OFD load 
        /// </summary>
        public OfdLoadOptions OfdLoadOptions
        { 
            get => ofdLoadOptions; 
            set => ofdLoadOptions = value; 
        }
    }

}

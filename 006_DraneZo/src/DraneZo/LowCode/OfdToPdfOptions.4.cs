/*
 * Options for OFD-to-PDF conversion, holding an OfdLoadOptions that the constructor creates so it
 * starts non-null.
 */
namespace DraneZo.LowCode
{
    public class OfdToPdfOptions : PdfConverterOptions
    {
        private OfdLoadOptions ofdLoadOptions;
        
        public OfdToPdfOptions()
        {
            OfdLoadOptions = new OfdLoadOptions();
        }

        public override string OperationName => "Convert |Ofd | to PDF ";

        public OfdLoadOptions OfdLoadOptions
        {
            get => ofdLoadOptions;
            set => ofdLoadOptions = value;
        }
    }
}

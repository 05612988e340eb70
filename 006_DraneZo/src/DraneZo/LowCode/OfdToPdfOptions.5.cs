/*
 * Options for the OfdToPdf operation. The constructor creates an OfdLoadOptions, so the property
 * is non-null until a caller replaces it, and the setter accepts any value, null included.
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

        public override string OperationName
        {
            get
            {
                return "OfdToPdf";
            }
        }

        public OfdLoadOptions OfdLoadOptions
        {
            get
            {
                return ofdLoadOptions;
            }
            set
            {
                ofdLoadOptions = value;
            }
        }
    }
}

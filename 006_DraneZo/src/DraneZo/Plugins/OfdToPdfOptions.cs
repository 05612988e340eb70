/*
 * Converter options for the OfdToPdf operation, carrying OfdLoadOptions that the constructor sets
 * to a new instance.
 */
namespace DraneZo.Plugins
{
    public class OfdToPdfOptions : PdfConverterOptions
    {
        private OfdLoadOptions _ofdLoadOptions;

        public OfdToPdfOptions() : base()
        {
            OfdLoadOptions = new OfdLoadOptions();
        }

        public override string OperationName => "OfdToPdf";

        public OfdLoadOptions OfdLoadOptions { get => _ofdLoadOptions; set => _ofdLoadOptions = value; }
    }
}

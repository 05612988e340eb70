/*
 * Supplies a PngDevice whose resolution is OutputResolution when positive, else 300; for example 0
 * or -5 give 300, 150 gives 150.
 */
namespace DraneZo.LowCode
{
    public sealed class PngOptions : PdfToImageOptions
    {
        public override string OperationName
        {
            get
            {
                return "ConvertPdfToPng";
            }
        }

        internal override DraneZo.Devices.PageDevice CreatePageDevice()
        {
            return new DraneZo.Devices.PngDevice(new DraneZo.Devices.Resolution((OutputResolution > 0 ? OutputResolution : defaultOutputImageResolution)));
        }
    }
}

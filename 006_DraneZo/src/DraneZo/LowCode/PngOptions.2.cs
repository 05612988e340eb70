/*
 * PNG options whose device renders at OutputResolution, or at 300 when that value is zero or
 * negative.
 */
namespace DraneZo.LowCode
{
    public sealed class PngOptions : PdfToImageOptions
    {
        public override string OperationName
        {
            get { return "pdftopng"; }
        }

        internal override Devices.PageDevice CreatePageDevice()
        {
            return new Devices.PngDevice(new Devices.Resolution(OutputResolution > 0 ? OutputResolution : defaultOutputImageResolution));
        }
    }
}

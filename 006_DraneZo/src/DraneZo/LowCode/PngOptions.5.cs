/*
 * Supplies the PNG page device for image conversion, using OutputResolution when it is positive
 * and the 300 default otherwise, so 0 and -5 both render at 300.
 */
namespace DraneZo.LowCode
{
    /// <summary>
    /// Параметры для Png
    /// </summary>
    public sealed class PngOptions : PdfToImageOptions
    {
        public override string OperationName => "PdfToPng";

        internal override Devices.PageDevice GetPageDevice()
        {
            return new Devices.PngDevice(new Devices.Resolution(base.OutputResolution > 0
                ? base.OutputResolution : defaultOutputImageResolution));
        }
    }
}

/*
 * Supplies a PNG device at OutputResolution when it is positive, and at the 300 default otherwise,
 * so 0 or -5 both give 300.
 */
using DraneZo.Devices;

namespace DraneZo.LowCode;
public sealed class PngOptions : PdfToImageOptions
{
    public override string OperationName => "pdf_to_png";
    
    internal override PageDevice CreateDevice()
    {
        return new PngDevice(new Resolution(OutputResolution <= 0 ? PdfToImageOptions.defaultOutputImageResolution : OutputResolution));
    }
}

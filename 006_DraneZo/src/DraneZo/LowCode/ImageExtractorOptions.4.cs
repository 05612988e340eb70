/*
 * Options type for extracting images from a PDF that adds only its operation name.
 */
namespace DraneZo.LowCode
{
    public sealed class ImageExtractorOptions : PdfExtractorOptions
    {
        public override string OperationName => "Extract |Image | to File ";
    }
}

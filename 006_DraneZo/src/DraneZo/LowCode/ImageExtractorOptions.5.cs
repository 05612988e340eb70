/*
 * Image extraction options; they add only this operation name to the extractor base options.
 */
namespace DraneZo.LowCode
{
    public sealed class ImageExtractorOptions : PdfExtractorOptions
    {
        public override string OperationName
        {
            get
            {
                return "ImageExtract";
            }
        }
    }
}

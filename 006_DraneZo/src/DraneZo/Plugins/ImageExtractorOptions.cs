/*
 * Extractor options that only name their operation as ImageExtractor.
 */
using DraneZo.Devices;

namespace DraneZo.Plugins
{
    public sealed class ImageExtractorOptions : PdfExtractorOptions
    {
        public override string OperationName => "ImageExtractor";
    }
}

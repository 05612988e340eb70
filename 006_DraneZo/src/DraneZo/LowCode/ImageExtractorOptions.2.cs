namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents the PDF image extractor options.
    /// </summary>
    public sealed class ImageExtractorOptions : PdfExtractorOptions
    {
        /// <inheritdoc />
        public override string OperationName => "ImageExtractor";
    }
}

namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for images extractor plugin <see cref="ImageExtractor" />.
    /// </summary>
    public sealed class ImageExtractorOptions : PdfExtractorOptions
    {
        /// <inheritdoc />
        public override string OperationName => StringDecryptor.GetString(-1480142531);
    }
}

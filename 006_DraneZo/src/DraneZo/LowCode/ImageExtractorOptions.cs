namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for extraction images
    /// </summary>
    public sealed class ImageExtractorOptions : PdfExtractorOptions
    {
        #region Properties

        /// <summary>
        /// Only supplies the operation name; all extraction settings come from PdfExtractorOptions.
        /// </summary>
        public override string OperationName => StringResource.ImageExtractor;
        #endregion Properties
    }
}

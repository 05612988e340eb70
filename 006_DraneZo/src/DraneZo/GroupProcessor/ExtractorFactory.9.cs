namespace DraneZo.GroupProcessor
{
    using DraneZo.GroupProcessor.Creators;

    /// <summary>
    /// Factory class capable of creating <see cref="DraneZo.GroupProcessor.Extractors.BaseExtractor{T}"/> instances.
    /// </summary>
    public static class ExtractorFactory
    {
        /// <summary>
        /// A Pdf extractor provider. Instance of <see cref="PdfTypeObjectCreator"/>.
        /// </summary>
        public static PdfTypeObjectCreator Pdf = new PdfTypeObjectCreator();
    }
}

namespace DraneZo.Plugins
{
    /// <summary>
    /// This plug-in converts a PDF document or its certain pages to TIFF image (or images).
    /// </summary>
    public sealed class Tiff : PdfToImage
    {
        /// <summary>
        /// Matches the operation name used by TiffOptions.
        /// </summary>
        internal override string GetFormatName() => "tiff";

        internal override void PrepareDocument(Document document)
        {
            // The only preparation this plug-in makes is tagging the document source as
            // BeforeSaving.
            document.setSource(DocumentOption.BeforeSaving);
        }
    }
}

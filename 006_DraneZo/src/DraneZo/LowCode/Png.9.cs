namespace DraneZo.LowCode
{
    /// <summary>
    /// Png image conversion has been redesigned with usage of the following classes
    /// DraneZo.LowCode.PdfToImage,
    /// DraneZo.LowCode.PngOptions
    /// </summary>
    public sealed class Png : PdfToImage
    {
        /// <summary>
        /// Appended to every file name built by PdfToImage.
        /// </summary>
        internal override string GetOutputExtension()
        {
            return ".png";
        }

        /// <summary>
        /// Replaces the base DocType flag with OutputIntents. The base setting is not applied as
        /// well.
        /// </summary>
        internal override void ApplyDocumentSettings(Document document)
        {
            document.SetAction(DocumentFlag.OutputIntents);
        }
    }
}

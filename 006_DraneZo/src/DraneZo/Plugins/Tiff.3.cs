namespace DraneZo.Plugins
{
    using DraneZo.Devices;

    /// <summary>
    /// Tiff plugin.
    /// </summary>
    public sealed class Tiff : PdfToImage
    {
        /// <summary>
        /// Gets the format name.
        /// </summary>
        /// <returns>Tiff format name.</returns>
        internal override string GetFormatName()
        {
            return "TiffFormatName";
        }

        /// <summary>
        /// Licenses document.
        /// </summary>
        /// <param name="document">Pdf document.</param>
        internal override void ConfigureDocument(Document document)
        {
            // Every document this plugin handles is licensed with the Tiff flag.
            document.SetLicense(DocumentFlags.Tiff);
        }
    }
}

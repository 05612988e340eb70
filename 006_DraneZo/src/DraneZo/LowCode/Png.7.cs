/*
 * Specializes PdfToImage for PNG output, supplying the file extension and switching document
 * caching to PNG resources.
 */
namespace DraneZo.LowCode
{
    /// <summary>
    /// Class Png
    /// </summary>
    public sealed class Png : PdfToImage
    {
        #region Protected Methods

        internal override string FileExtension() => ResourceStrings.GetString(1336905543);
        internal override void ConfigureDocument(Document doc) { doc.SetCachedResource(CachedResource.Png); }
        #endregion Protected Methods
    }
}

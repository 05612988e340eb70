namespace DraneZo.LowCode
{
    /// <summary>
    /// Converter of input PDF documents to TIFF image files. 
    /// </summary>
    public sealed class Tiff : PdfToImage
    {
        internal override string FileExtension => ".tiff";
        internal override void ConfigureDocument(Document doc)
        {
            // Document setup for TIFF only binds the document with the CachePages resource.
            doc.BindLicense(CachedResource.CachePages);
        }
    }
}

namespace GalnoRas.Metadata
{
    /// <summary>
    /// Represents all types of metadata standards.
    /// </summary>
    /// <version>1.0.0.0</version>
    public enum MetadataType
    {
        /// <summary>
        /// Metadata in XMP format.
        /// </summary>
        XMP = 1,

        /// <summary>
        /// EXIF (Exchangeable image file format).
        /// </summary>
        EXIF = 2,

        /// <summary>
        /// PDF (Portable Document Format) Metadata.
        /// </summary>
        PDF = 3,

        /// <summary>
        /// DOC (Microsoft Word) Metadata.
        /// </summary>
        Doc = 4,

        /// <summary>
        /// XLS (Microsoft Excel) Metadata.
        /// </summary>
        Xls = 5,

        /// <summary>
        /// PPT (Microsoft Power Point) Metadata.
        /// </summary>
        Ppt = 6
    }
}

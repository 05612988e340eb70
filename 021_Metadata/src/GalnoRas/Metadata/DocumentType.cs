namespace GalnoRas.Metadata
{
    /// <summary>
    /// Represents which format is applied to the document stream.
    /// </summary>
    public enum DocumentType
    {
        /// <summary>
        /// Unknown document format
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Graphics Interchange Format.
        /// </summary>
        Gif = 1,

        /// <summary>
        /// Joint Photographic Experts Group.
        /// </summary>
        Jpeg = 2,

        /// <summary>
        /// Portable Network Graphics.
        /// </summary>
        Png = 3,

        /// <summary>
        /// Portable Document Format.
        /// </summary>
        Pdf = 4,

        /// <summary>
        /// Microsoft Word document format.
        /// </summary>
        Doc = 5,

        /// <summary>
        /// Microsoft Excel document format.
        /// </summary>
        Xls = 6,

        /// <summary>
        /// Microsoft PowerPoint document format.
        /// </summary>
        Ppt = 7,
    }
}

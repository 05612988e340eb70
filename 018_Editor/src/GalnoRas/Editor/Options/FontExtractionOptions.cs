namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Represents font extraction options
    /// </summary>
    public enum FontExtractionOptions : byte
    {
        /// <summary>
        /// Fonts will be not extracted nor embedded within the web page.
        /// </summary>
        NotExtract,

        /// <summary>
        /// Embedded font will be extracted.
        /// </summary>
        ExtractAllEmbedded,

        /// <summary>
        /// Only embedded fonts will be extracted. System font will be ignored.
        /// </summary>
        ExtractEmbeddedWithoutSystem,

        /// <summary>
        /// All fonts will be extracted.
        /// </summary>
        ExtractAll,
    }
}

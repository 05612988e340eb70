namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Represents font embedding options
    /// </summary>
    public enum FontEmbeddingOptions : byte
    {
        /// <summary>
        /// Fonts will be not embedded in the HTML content nor in the resource files.
        /// </summary>
        NotEmbed,

        /// <summary>
        /// Fonts will be embedded within the web page.
        /// </summary>
        EmbedAll,

        /// <summary>
        /// Fonts will be embedded, but system fonts will be ignored.
        /// </summary>
        EmbedWithoutSystem,
    }
}

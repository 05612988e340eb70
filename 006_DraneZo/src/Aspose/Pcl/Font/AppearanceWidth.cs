namespace Aspose.Pcl.Font
{
    /// <summary>
    /// Appearance width.
    /// </summary>
    internal enum AppearanceWidth
    {
        /// <summary>
        /// Normal
        /// </summary>
        NORMAL,

        /// <summary>
        /// Condensed
        /// </summary>
        CONDENSED,

        /// <summary>
        /// Compressed
        /// </summary>
        COMPRESSED,

        /// <summary>
        /// Extra compressed.
        /// </summary>
        EXTRA_COMPRESSED,

        /// <summary>
        ///Ultra compressed.
        /// </summary>
        ULTRA_COMPRESSED,

        /// <summary>
        /// Reserved
        /// </summary>
        RESERVED,

        /// <summary>
        /// Extended
        /// </summary>
        EXTENDED,

        /// <summary>
        /// Extra extended
        /// </summary>
        EXTRA_EXTENDED
    }
}

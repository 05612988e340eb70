namespace Aspose.Pcl.Font
{
    /// <summary>
    /// Specifies type of width.
    /// </summary>
    internal enum WidthType
    {
        /// <summary>
        /// Ultra compressed.
        /// </summary>
        ULTRA_COMPRESSED,

        /// <summary>
        /// Extra compressed.
        /// </summary>
        EXTRA_COMPRESSED, 

        /// <summary>
        /// Compressed.
        /// </summary>
        COMPRESSED,

        /// <summary>
        /// Condensed.
        /// </summary>
        CONDENSED,

        /// <summary>
        /// Normal.
        /// </summary>
        NORMAL,

        /// <summary>
        /// Expanded.
        /// </summary>
        EXPANDED,

        /// <summary>
        /// Extra expanded.
        /// </summary>
        EXTRA_EXPANDED
    }
}

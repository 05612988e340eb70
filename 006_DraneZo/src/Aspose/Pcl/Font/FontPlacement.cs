namespace Aspose.Pcl.Font
{
    /// <summary>
    /// Font placement.
    /// </summary>
    internal enum FontPlacement
    {
        /// <summary>
        /// Superior.
        /// </summary>
        SUPERIOR,

        /// <summary>
        /// Normal.
        /// </summary>
        NORMAL,

        /// <summary>
        /// Inferior.
        /// </summary>
        INFERIOR
    }
}

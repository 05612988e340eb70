namespace Aspose.Pcl.Font
{
    /// <summary>
    /// Font orientation.
    /// </summary>
    internal enum FontOrientation
    {
        /// <summary>
        /// Portrait.
        /// </summary>
        PORTRAIT,

        /// <summary>
        /// Landscape.
        /// </summary>
        LANDSCAPE,

        /// <summary>
        /// Reverse portrait.
        /// </summary>
        REVERSE_PORTRAIT,

        /// <summary>
        /// Reserve landscape.
        /// </summary>
        REVERSE_LANDSCAPE
    }
}

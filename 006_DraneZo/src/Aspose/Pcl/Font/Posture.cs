namespace Aspose.Pcl.Font
{
    /// <summary>
    /// Specifies posture of font
    /// </summary>
    internal enum Posture
    {
        /// <summary>
        /// Not italized.
        /// </summary>
        UPRIGHT,

        /// <summary>
        /// Italized.
        /// </summary>
        ITALIC,

        /// <summary>
        /// Alternative italized.
        /// </summary>
        ALTERNATE_ITALIC,

        /// <summary>
        /// Reserved.
        /// </summary>
        RESERVED
    }
}

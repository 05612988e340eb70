namespace Aspose.Pcl.Font
{
    /// <summary>
    /// Font type.
    /// </summary>
    internal enum FontType
    {
        /// <summary>
        /// PCL 1.
        /// </summary>
        BOUND_1,

        /// <summary>
        /// PCL 2.
        /// </summary>
        BOUND_2,

        /// <summary>
        /// PCL 3.
        /// </summary>
        BOUND_3,

        /// <summary>
        /// Unbound itellifont.
        /// </summary>
        UNBOUND_ITELLIFONT,

        /// <summary>
        /// Unbound true type.
        /// </summary>
        UNBOUND_TRUETYPE
    }
}

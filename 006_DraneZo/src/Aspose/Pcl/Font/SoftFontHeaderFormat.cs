namespace Aspose.Pcl.Font
{
    /// <summary>
    /// Soft font header format.
    /// </summary>
    internal enum SoftFontHeaderFormat
    {
        /// <summary>
        /// None.
        /// </summary>
        NONE = -1, 

        /// <summary>
        /// Bitmap.
        /// </summary>
        BITMAP,

        /// <summary>
        /// Bitmap with resolution.
        /// </summary>
        BITMAP_WITH_RESOLUTION, 

        /// <summary>
        /// Intellifont bound.
        /// </summary>
        INTELLIFONT_BOUND, 

        /// <summary>
        /// Intellifont unbound.
        /// </summary>
        INTELLIFONT_UNBOUND, 

        /// <summary>
        /// True type.
        /// </summary>
        TRUE_TYPE,

        /// <summary>
        /// Universal.
        /// </summary>
        UNIVERSAL,

        /// <summary>
        /// PCL XL.
        /// </summary>
        PCL_XL
    }
}

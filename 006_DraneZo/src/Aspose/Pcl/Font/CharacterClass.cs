namespace Aspose.Pcl.Font
{
    /// <summary>
    /// Character class.
    /// </summary>
    internal enum CharacterClass
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        UNKNOWN,

        /// <summary>
        /// Bitmap.
        /// </summary>
        BITMAP,

        /// <summary>
        /// Bitmap compressed.
        /// </summary>
        BITMAP_COMPRESSED,

        /// <summary>
        /// Contour.
        /// </summary>
        CONTOUR,

        /// <summary>
        /// Contour compound.
        /// </summary>
        CONTOUR_COMPOUND,

        /// <summary>
        /// True type.
        /// </summary>
        TRUE_TYPE,

        /// <summary>
        /// True type class0.
        /// </summary>
        TRUE_TYPE_CLASS0,

        /// <summary>
        /// True type class1.
        /// </summary>
        TRUE_TYPE_CLASS1,

        /// <summary>
        /// True type class2.
        /// </summary>
        TRUE_TYPE_CLASS2
    }
}

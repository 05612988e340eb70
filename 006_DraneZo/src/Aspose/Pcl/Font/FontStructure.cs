namespace Aspose.Pcl.Font
{
    /// <summary>
    /// Font structure.
    /// </summary>
    internal enum FontStructure
    {
        /// <summary>
        /// Solid.
        /// </summary>
        SOLID,

        /// <summary>
        /// Outline.
        /// </summary>
        OUTLINE,

        /// <summary>
        /// Inline.
        /// </summary>
        INLINE,

        /// <summary>
        /// Contour.
        /// </summary>
        CONTOUR,

        /// <summary>
        /// Solid with shadow.
        /// </summary>
        SOLID_WITH_SHADOW,

        /// <summary>
        /// Outline with shadow.
        /// </summary>
        OUTLINE_WITH_SHADOW,

        /// <summary>
        /// Inline with shadow.
        /// </summary>
        INLINE_WITH_SHADOW,

        /// <summary>
        /// Contour with shadow.
        /// </summary>
        CONTOUR_WITH_SHADOW,

        /// <summary>
        /// Patterned 1.
        /// </summary>
        PATTERNED1,

        /// <summary>
        /// Patterned 2.
        /// </summary>
        PATTERNED2,

        /// <summary>
        /// Patterned 3.
        /// </summary>
        PATTERNED3,

        /// <summary>
        /// Patterned 4.
        /// </summary>
        PATTERNED4,

        /// <summary>
        /// Patterned with shadow 1.
        /// </summary>
        PATTERNED_WITH_SHADOW1,

        /// <summary>
        /// Patterned with shadow 2.
        /// </summary>
        PATTERNED_WITH_SHADOW2,

        /// <summary>
        /// Patterned with shadow 3.
        /// </summary>
        PATTERNED_WITH_SHADOW3,

        /// <summary>
        /// Patterned with shadow 4.
        /// </summary>
        PATTERNED_WITH_SHADOW4,

        /// <summary>
        /// Inverse.
        /// </summary>
        INVERSE,

        /// <summary>
        /// Inverse in open border.
        /// </summary>
        INVERSE_IN_OPEN_BORDER
    }
}

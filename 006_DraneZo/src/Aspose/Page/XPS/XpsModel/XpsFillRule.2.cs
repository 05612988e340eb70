namespace Aspose.Page.XPS.XpsModel
{
    /// <summary>
    /// Specifies how the intersecting areas of shapes are combined to be included by filling.
    /// </summary>
    internal enum XpsFillRule
    {
        /// <summary>
        /// When the shapes intersect, only the insides of each shape are filled.
        /// </summary>
        EvenOdd,

        /// <summary>
        /// When the shapes intersect, all of the shapes are filled.
        /// </summary>
        NonZero
    }
}

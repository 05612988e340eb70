namespace Aspose.Page.XPS.XpsModel
{
    /// <summary>
    /// Specifies how the ends of the dashes are drawn.
    /// </summary>
    internal enum XpsDashCap
    {
        /// <summary>
        /// Specifies a flat edge that does not extend the line past the last dash.
        /// </summary>
        Flat,

        /// <summary>
        /// Specifies a circular cap that itself extends a distance that is equal to half
        /// the line width beyond the start of the dash.
        /// </summary>
        Round,

        /// <summary>
        /// Specifies a square cap that itself extends a distance that is equal to half
        /// the line width beyond the start of the first dash.
        /// </summary>
        Square,

        /// <summary>
        /// Specifies an isosceles triangle cap that extends a distance of one line width
        /// beyond the first dash.
        /// </summary>
        Triangle
    }
}

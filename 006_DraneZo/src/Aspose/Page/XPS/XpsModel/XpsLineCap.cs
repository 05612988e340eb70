namespace Aspose.Page.XPS.XpsModel
{
    /// <summary>
    /// Describes that the cap style to use at the end of the line.
    /// </summary>
    internal enum XpsLineCap
    {
        /// <summary>
        /// Specifies a flat cap that acts as though there is an infinitely thin line at
        /// the endpoint of the stroke, thus having no actual cap.
        /// </summary>
        Flat,

        /// <summary>
        /// Specifies a round cap that itself extends a distance that is equal to half
        /// the line width past the end of the line.
        /// </summary>
        Round,

        /// <summary>
        /// Specifies a square cap that exceeds the line endpoint by a size equal to half
        /// the line width.
        /// </summary>
        Square,

        /// <summary>
        /// Specifies an isosceles triangle cap that extends a distance equal to the line
        /// width beyond the end of the stroke.
        /// </summary>
        Triangle
    }
}

namespace Aspose.Page.XPS.XpsModel
{
    /// <summary>
    /// Describes the direction in which an arc should be drawn.
    /// </summary>
    internal enum XpsSweepDirection
    {
        /// <summary>
        /// Specifies that arcs are drawn in a counterclockwise (negative-angle) direction.
        /// </summary>
        Counterclockwise,

        /// <summary>
        /// Specifies that arcs are drawn in a clockwise (positive-angle) direction.
        /// </summary>
        Clockwise
    }
}

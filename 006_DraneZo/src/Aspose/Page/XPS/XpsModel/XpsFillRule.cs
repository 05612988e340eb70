namespace Aspose.Page.XPS.XpsModel
{
    /// <summary>
    /// Describes the rule that determines whether a point is considered to be within
    /// the single closed figure’s area.
    /// </summary>
    internal enum XpsFillRule
    {
        /// <summary>
        /// Specifies an alternating rule that determines membership in a set by drawing
        /// a ray from the point to a location outside the path and counting the number
        /// of path segments crossed by the ray.
        /// </summary>
        EvenOdd,

        /// <summary>
        /// Specifies a winding rule that counts the number of times that the path crosses
        /// each arc. Specifically, membership is determined by drawing a ray from the query
        /// point to a point outside the figure and examining the points of intersection
        /// with the path arcs. Starting at zero, the count is incremented each time the
        /// path crosses the ray from left to right, and decremented each time the path
        /// crosses the ray from right to left. After counting the crossings, if the result
        /// is zero, then the point is outside the path. Otherwise, it is inside the path.
        /// </summary>
        NonZero
    }
}

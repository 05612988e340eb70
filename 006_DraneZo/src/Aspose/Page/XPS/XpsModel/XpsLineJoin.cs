namespace Aspose.Page.XPS.XpsModel
{
    /// <summary>
    /// Decribes the join style for the ends of two consecutive lines.
    /// </summary>
    internal enum XpsLineJoin
    {
        /// <summary>
        /// Specifies a mitered join.
        /// </summary>
        Miter,

        /// <summary>
        /// Specifies a beveled join. A beveled join specifies that the two lines joined
        /// at a vertex are capped off with a straight line that is perpendicular to the
        /// line that bisects the join.
        /// </summary>
        Bevel,

        /// <summary>
        /// Specifies a round join.
        /// </summary>
        Round
    }
}

namespace Aspose.Page.XPS.XpsModel
{
    /// <summary>
    /// Specifies the type of join that can occur on the end of at any inner corner where two segments of a shape meet.
    /// </summary>
    internal enum XpsLineJoin
    {
        /// <summary>
        /// A miter join.
        /// </summary>
        Miter,

        /// <summary>
        /// A bevel join.
        /// </summary>
        Bevel,

        /// <summary>
        /// A round join.
        /// </summary>
        Round,
    }
}

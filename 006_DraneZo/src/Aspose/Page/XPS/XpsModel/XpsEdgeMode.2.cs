namespace Aspose.Page.XPS.XpsModel
{
    /// <summary>
    /// Specifies whether edges are anti-aliased.
    /// </summary>
    internal enum XpsEdgeMode
    {
        /// <summary>
        /// Edges are rendered using the current anti-aliasing mode.
        /// </summary>
        None = 0,

        /// <summary>
        /// Edges are not anti-aliased.
        /// </summary>
        Aliased = 1,
    }
}

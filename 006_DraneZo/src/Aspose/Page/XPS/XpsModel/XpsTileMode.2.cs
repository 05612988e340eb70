namespace Aspose.Page.XPS.XpsModel
{
    /// <summary>
    /// Specifies how to tile the content of the final output area of a brush.
    /// </summary>
    internal enum XpsTileMode
    {
        /// <summary>
        /// No tiling occurs.
        /// </summary>
        None,

        /// <summary>
        /// All space is tiled. Alternate tiles are the same.
        /// </summary>
        Tile,

        /// <summary>
        /// The content is flipped horizontally on alternate columns.
        /// </summary>
        FlipX,

        /// <summary>
        /// The content is flipped vertically on alternate rows.
        /// </summary>
        FlipY,

        /// <summary>
        /// The content is flipped horizontally on alternate columns and flipped vertically on alternate rows. 
        /// </summary>
        FlipXY,
    }
}

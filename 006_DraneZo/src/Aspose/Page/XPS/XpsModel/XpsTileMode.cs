namespace Aspose.Page.XPS.XpsModel
{
    /// <summary>
    /// Describes how the brush’s content should fill the entire area when a brush is
    /// mapped to a destination area using a transform that moves the source area to
    /// the destination.
    /// </summary>
    internal enum XpsTileMode
    {
        /// <summary>
        /// Specifies that the remaining areas are to be drawn with the edge colors of
        /// the source.
        /// </summary>
        None,

        /// <summary>
        /// Specifies that the content is to be tiled in both the X and Y dimensions.
        /// </summary>
        Tile,

        /// <summary>
        /// Specifies that the content is to be tiled in both the X and Y dimensions with
        /// alternate tiles reflected around the Y-axis.
        /// </summary>
        FlipX,

        /// <summary>
        /// Specifies that the content is to be tiled in both the X and Y dimensions with
        /// alternate tiles reflected around the X-axis.
        /// </summary>
        FlipY,

        /// <summary>
        /// Specifies that the content is to be tiled in both the X and Y dimensions with
        /// alternate tiles reflected around the Y-axis and then again reflected around
        /// the X-axis.
        /// </summary>
        FlipXY
    }
}

namespace Aspose.Page.XPS.XpsModel
{
    /// <summary>
    /// Specifies the spread method to be used when a gradient vector does not completely
    /// span the original area to be filled.
    /// </summary>
    internal enum XpsSpreadMethod
    {
        /// <summary>
        /// Specifies that the gradient should be extended infinitely using the colors
        /// at the starting and ending points.
        /// </summary>
        Pad,

        /// <summary>
        /// Specifies that the gradient should be reflected outside of its vector.
        /// </summary>
        Reflect,

        /// <summary>
        /// Specifies that the gradient should be repeated outside its vector.
        /// </summary>
        Repeat
    }
}

namespace Aspose.Page.XPS.XpsModel
{
    /// <summary>
    /// Specifies how a gradient should be drawn outside the primary gradient vector or area.
    /// </summary>
    internal enum XpsSpreadMethod
    {
        /// <summary>
        /// The areas outside the gradient vector or area are painted with a constant color.
        /// </summary>
        Pad,

        /// <summary>
        /// The area beyond the end of the gradient vector is painted with a constant color on a perpendicular plane
        /// </summary>
        Reflect,

        /// <summary>
        /// The gradient vector gradient is repeated from the beginning point in a sawtooth pattern.
        /// </summary>
        Repeat,
    }
}

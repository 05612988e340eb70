namespace Aspose.Page.XPS.XpsModel
{
    /// <summary>
    /// Specifies that the direction of sweeps is counterclockwise or clockwise.
    /// </summary>
    internal enum XpsSweepDirection
    {
        /// <summary>
        /// Counterclockwise sweep.
        /// </summary>
        Counterclockwise,

        /// <summary>
        /// Clockwise sweep.
        /// </summary>
        Clockwise,
    }
}

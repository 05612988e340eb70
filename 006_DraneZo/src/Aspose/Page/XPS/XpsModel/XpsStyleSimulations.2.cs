namespace Aspose.Page.XPS.XpsModel
{
    /// <summary>
    /// Specifies the oblique and bold simulation styles.
    /// </summary>
    internal enum XpsStyleSimulations
    {
        /// <summary>
        /// Neither bold nor italic simulation is performed.
        /// </summary>
        None,

        /// <summary>
        /// Centerline of strokes are slanted by 20 degrees (clockwise) to horizontal axis.
        /// </summary>
        ItalicSimulation,

        /// <summary>
        /// Centerline of strokes are translated by +(em size / 10.9) in X-axis.
        /// </summary>
        BoldSimulation,

        /// <summary>
        /// Both bold and italic transforms are applied.
        /// </summary>
        BoldItalicSimulation,
    }
}

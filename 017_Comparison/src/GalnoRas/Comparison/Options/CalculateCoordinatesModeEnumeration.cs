using System;

namespace GalnoRas.Comparison.Options
{
    /// <summary>
    /// Calculate coordinates modes
    /// </summary>
    public enum CalculateCoordinatesModeEnumeration : int
    {
        /// <summary>
        /// Source
        /// </summary>
        Source = 0,
        /// <summary>
        /// Target
        /// </summary>
        Target = 1,
        /// <summary>
        /// Result
        /// </summary>
        Result = 2,
    }
}

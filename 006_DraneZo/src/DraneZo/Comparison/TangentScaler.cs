using System;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Represents the scaled tangent function.
    /// </summary>
    internal sealed class TangentScaler : IBinaryFunction
    {
        /// <summary>
        /// Calculates the value of the tangent function, scaled by a factor.
        /// </summary>
        /// <param name="a">The value of the adjacent side.</param>
        /// <param name="b">Angle magnitude, degrees.</param>
        /// <returns>The value of tangent, multiplied by <paramref name="a"/>.</returns>
        public double ComputeScaledTangent(double a, double b)
        {
            // Math.Tan expects radians, but b is given in degrees, so it passes through
            // AngleConverter.egxd first.
            b = AngleConverter.egxd(b);
            // Example: a = 2, b = 45 gives about 2.
            return a * Math.Tan(b);
        }
    }
}

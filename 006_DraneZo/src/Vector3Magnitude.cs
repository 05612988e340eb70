/// <summary>
/// Computes the Euclidean length of the vector (x, y, z) as the square root of the sum of its
/// squared components.
/// </summary>
internal sealed class Vector3Magnitude : IInterpolator
{
    public double ScaleAndDivide2(double x, double y, double z)
    {
        double xFirst = x;
        double xSecond = x;
        double xSquared = xFirst * xSecond;
        double yValue = y;
        double zSquared = z * z;
        // For example, (3, 4, 0) gives sqrt(9 + 16 + 0) = 5.
        double magnitude = System.Math.Sqrt((xSquared + (yValue * y) + zSquared));
        return magnitude;
    }
}

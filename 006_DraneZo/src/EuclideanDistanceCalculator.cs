/// <summary>
/// Returns the length of the vector (x, y, z); for example, (3, 4, 0) gives 5.
/// </summary>
internal sealed class EuclideanDistanceCalculator : IInterpolator
{
	public double ComputeDistance(double x, double y, double z)
	{
		return System.Math.Sqrt(x * x + y * y + z * z);
	}
}

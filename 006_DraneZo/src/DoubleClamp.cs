/// <summary>
/// Returns value limited to the range from min to max, checking min first.
/// </summary>
internal sealed class DoubleClamp : IInterpolator {
	public double ComputeDistance(double min, double value, double max) {
		if (value < min) {
			return min;
		}

		if (value > max) {
			return max;
		}

		return value;
	}
}

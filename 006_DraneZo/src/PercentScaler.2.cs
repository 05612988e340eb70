/*
 * Scales a dimension's value by a percentage.
 */
using System.Resources;
internal sealed class PercentScaler : ScalingBase
{
	protected override ScaledValue ComputeScaledValue(Dimension dimension, double percent)
	{
		// Turns the percentage into a fraction first, so 50 becomes 0.5 before it multiplies the
		// looked-up value.
		double fraction = percent / 100.0;
		Measurement result = UnitConverter.aqgo(fraction * dimension.__n484e8bae6a5dc6e650f0e7b9().eonb().dbnh(PropertyKeys.gayh));
		return result;
	}
}

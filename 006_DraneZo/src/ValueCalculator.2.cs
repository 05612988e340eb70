/// <summary>
/// Base for calculators that compute a value from two doubles and apply a value to a target at an
/// index.
/// </summary>
internal abstract class ValueCalculator
{
	public abstract double ComputeValue(double first, double second);

	public abstract void ApplyValue(nbl target, int index, double value);
}

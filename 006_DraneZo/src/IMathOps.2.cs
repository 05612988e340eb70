/// <summary>
/// Abstract pair of operations: computing a double from two doubles, and applying a double to a
/// buffer at an index.
/// </summary>
internal abstract class IMathOps
{
	public abstract double Compute(double left, double right);

	public abstract void Apply(ValueBuffer buffer, int index, double value);
}

/// <summary>
/// Base for accumulators that take (x, y) points, plain or weighted, say whether a point may be
/// added or removed, and yield a current or default value.
/// </summary>
internal abstract class AccumulatorBase
{
	protected AccumulatorBase()
	{
	}

	public virtual FormulaValue2 psl()
	{
		return null;
	}

	public abstract void Reset();

	public abstract bool CanAddPoint(double x, double y);

	public abstract bool CanRemovePoint(double x, double y);

	public abstract FormulaValue2 AddPoint(double x, double y);

	public abstract FormulaValue2 AddWeightedPoint(double x, double y, int weight);

	public abstract FormulaValue2 Value();

	public abstract FormulaValue2 DefaultValue();
}

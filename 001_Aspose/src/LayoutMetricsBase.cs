/// <summary>
/// Abstract EnumeratorBase whose subclasses must supply two integer metrics and a default
/// CellRecord4.
/// </summary>
internal abstract class LayoutMetricsBase : EnumeratorBase
{
	protected LayoutMetricsBase()
	{
	}

	public abstract int GetFirstMetric();

	public abstract int GetSecondMetric();

	public abstract CellRecord4 GetDefaultStyle();
}

/// <summary>
/// Implements the ITableData getters by calling ApplyPendingTarget on every access and reading the
/// value from the object it returns. Nothing is cached, so each call repeats that step. The cast is
/// explicit, so a result that does not implement ITableData throws InvalidCastException rather than
/// yielding null.
/// </summary>
internal class ProxyBase : DelegatingNode2, ITableData, IContentWriter, IPropertySet, System.IDisposable
{
	[System.Runtime.CompilerServices.SpecialName]
	public int ProxyOrdinal()
	{
		return ((ITableData)ApplyPendingTarget()).ProxyOrdinal();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int ProxyIndex()
	{
		return ((ITableData)ApplyPendingTarget()).ProxyIndex();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public StyledRun[] ProxyRuns()
	{
		return ((ITableData)ApplyPendingTarget()).ProxyRuns();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public StyledRun[] ProxySpans()
	{
		return ((ITableData)ApplyPendingTarget()).ProxySpans();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float ProxyFactor()
	{
		return ((ITableData)ApplyPendingTarget()).ProxyFactor();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float ProxyScale()
	{
		return ((ITableData)ApplyPendingTarget()).ProxyScale();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ElementLayout2[] ProxyRanges()
	{
		return ((ITableData)ApplyPendingTarget()).ProxyRanges();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ContextHolder12 ProxyMetric()
	{
		return ((ITableData)ApplyPendingTarget()).ProxyMetric();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ContextHolder12 ProxyBaseMetric()
	{
		return ((ITableData)ApplyPendingTarget()).ProxyBaseMetric();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool ProxyEnabled()
	{
		return ((ITableData)ApplyPendingTarget()).ProxyEnabled();
	}
}

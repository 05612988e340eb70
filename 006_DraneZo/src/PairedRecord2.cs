/// <summary>
/// Pairs a LineCapKind with a DashCapKind, passing the fixed values 5 and 37 to the base
/// constructor.
/// </summary>
internal sealed class PairedRecord2 : Pair6
{
	private LineCapKind source;

	private DashCapKind target;

	public PairedRecord2(LineCapKind sourceKind, DashCapKind targetKind)
		: base(5, 37)
	{
		source = sourceKind;
		target = targetKind;
	}

	public DashCapKind GetTarget()
	{
		return target;
	}

	public LineCapKind GetSource()
	{
		return source;
	}
}

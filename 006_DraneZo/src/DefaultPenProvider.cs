/// <summary>
/// Supplies its body by building a RecordFilter set to fixed short, int and long values;
/// CreateDefaultPen returns a new unbuilt filter on each call.
/// </summary>
internal sealed class DefaultPenProvider : BinaryHeaderRecord2
{
	public static RecordFilter CreateDefaultPen()
	{
		RecordFilter filter = new RecordFilter();
		filter.SetSecondShort(1);
		filter.SetFirstShort(0);
		filter.SetInt(61449);
		filter.SetLong(16L);
		return filter;
	}
	protected override PackedHeader3 CreateBody() => CreateDefaultPen().Build();
}

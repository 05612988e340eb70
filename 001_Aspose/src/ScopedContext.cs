/// <summary>
/// Record created with base value 1 that holds a TableArea, returned by both GetInner and Inner.
/// </summary>
internal sealed class ScopedContext : RecordBase3
{
	private readonly TableArea area;

	public ScopedContext(RandomSource3 source, TableArea area) : base(source, 1)
	{
		this.area = area;
	}

	internal TableArea GetInner()
	{
		return area;
	}

	public TableArea Inner()
	{
		return GetInner();
	}
}

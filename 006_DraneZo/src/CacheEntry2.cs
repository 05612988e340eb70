/// <summary>
/// Creates an entry that starts active and holds a name pattern and a report element; both of its
/// overrides do nothing.
/// </summary>
internal sealed class CacheEntry2 : ModelBase
{
	public CacheEntry2(string namePattern, ReportElement graphics)
	{
		pattern = namePattern;
		target = graphics;
		isActive = true;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

	public override void Reset()
	{
	}
}

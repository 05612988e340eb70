/// <summary>
/// Holds a SourceHandle and passes 8 and 3 to the NameBase3 base.
/// </summary>
internal sealed class PartWrapper : NameBase3
{
	private SourceHandle source;

	public PartWrapper(SourceHandle source) : base(8, 3)
	{
		this.source = source;
	}

	public SourceHandle GetSource()
	{
		return source;
	}
}

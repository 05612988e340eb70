/// <summary>
/// Pair6 built with the fixed arguments 5 and 42, carrying a source element.
/// </summary>
internal sealed class TypedSource : Pair6
{
	public TypedSource(SourceElement source) : base(5, 42)
	{
		this.source = source;
	}

	public SourceElement GetSource()
	{
		return this.source;
	}

	private SourceElement source;
}

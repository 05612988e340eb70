/// <summary>
/// Pairs ReaderOptions with base values 2 and 4, and GetResources returns the options unchanged.
/// </summary>
internal sealed class ResourceHolder2 : Pair6
{
	private ReaderOptions options;

	public ResourceHolder2(ReaderOptions options) : base(2, 4)
	{
		this.options = options;
	}

	public ReaderOptions GetResources()
	{
		return this.options;
	}
}

/// <summary>
/// Base class that keeps one FillStyle2 fixed at construction and returns it.
/// </summary>
internal class ResourceHolderBase2
{
	private readonly FillStyle2 resource;

	protected ResourceHolderBase2(FillStyle2 fill)
	{
		resource = fill;
	}

	public FillStyle2 GetResource()
	{
		return resource;
	}
}

/// <summary>
/// Immutable pair of a resource owner and a resource name, both returned exactly as given.
/// </summary>
internal sealed class ResourceReference3
{
	private readonly string name;

	private readonly ResourceOwner owner;

	public ResourceReference3(ResourceOwner resourceOwner, string resourceName)
	{
		owner = resourceOwner;
		name = resourceName;
	}

	public string GetName()
	{
		return name;
	}

	public ResourceOwner GetOwner()
	{
		return owner;
	}
}

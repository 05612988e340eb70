/// <summary>
/// Base for classes that keep a single resource node reference.
/// </summary>
internal abstract class ResourceHolderBase
{
	private ResourceNode resource;

	internal ResourceHolderBase(ResourceNode resource)
	{
		this.resource = resource;
	}

	internal ResourceNode GetResource()
	{
		return resource;
	}
}

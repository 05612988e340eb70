/// <summary>
/// Abstract base storing a TextElement for subclasses, which implement GetResource.
/// </summary>
internal abstract class ResourceBase4
{
	internal abstract TextElement GetResource();

	protected ResourceBase4(TextElement resource)
	{
		this.Resource = resource;
	}

	protected TextElement Resource;
}

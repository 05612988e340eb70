/// <summary>
/// A ContainerBase that sets the inherited gxtg field to a new ContentBuffer on construction.
/// </summary>
internal sealed class DefaultBodyContainer : ContainerBase
{
	public DefaultBodyContainer()
	{
		gxtg = new ContentBuffer();
	}
}

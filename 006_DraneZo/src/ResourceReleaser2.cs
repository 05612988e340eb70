/// <summary>
/// Adds the given schemes to this collection, passing the same array as ConfigItemBase[] through
/// array covariance.
/// </summary>
internal sealed class ResourceReleaser2 : XmlConfigCollection
{
	public void Release(IColorScheme[] items)
	{
		ConfigItemBase[] array = items;
		this.AddItems(array);
	}
}

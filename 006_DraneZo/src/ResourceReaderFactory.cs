/// <summary>
/// Creates a ResourceReader for a key from a locator, a path or a stream, and returns it as
/// ReaderResult&lt;ResourceKind, ResourceKey&gt;. Each overload only forwards its arguments to the
/// matching constructor.
/// </summary>
internal sealed class ResourceReaderFactory : IStreamLoader
{
	public ReaderResult<ResourceKind, ResourceKey> Load(ResourceKey key, ResourceLocator locator)
	{
		return new ResourceReader(key, locator);
	}

	public ReaderResult<ResourceKind, ResourceKey> Load(ResourceKey key, string path)
	{
		return new ResourceReader(key, path);
	}

	public ReaderResult<ResourceKind, ResourceKey> Load(ResourceKey key, System.IO.Stream stream)
	{
		return new ResourceReader(key, stream);
	}
}

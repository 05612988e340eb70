/// <summary>
/// Loads an ITransformTarget from a key, raw bytes and a name.
/// </summary>
[ComVersion(ComVersion.Version2)]
internal interface IResourceLoader4
{
	ITransformTarget LoadResource(ResourceKey2 key, byte[] data, string name);
}

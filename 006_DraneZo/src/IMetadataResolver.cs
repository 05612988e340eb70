/// <summary>
/// Try-pattern lookup of metadata for a key and an object, returning success as a bool.
/// </summary>
internal interface IMetadataResolver
{
	bool TryGetMetadata(IMetadataKey resource, object obj, out IMetadata css500);
}

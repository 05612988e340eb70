/// <summary>
/// Declares getters for two encoding-info types, an int count and a ManifestRef.
/// </summary>
internal interface IResourceSource
{
	EncodingInfo2 GetManifest();

	EncodingInfo GetEncoding();

	int GetCount();

	ManifestRef GetNamespaceMap();
}

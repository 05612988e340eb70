/// <summary>
/// Gives a resource's header and body and reports whether it is compressed or encrypted.
/// </summary>
internal interface IResourceReader
{
	ResourceHeader GetHeader();
	ResourceBody GetBody();
	bool IsCompressed();
	bool IsEncrypted();
}

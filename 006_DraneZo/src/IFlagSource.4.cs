/// <summary>
/// Exposes the open, read-only, encrypted and compressed states, plus a tag, a name and a stream.
/// </summary>
internal interface IFlagSource
{
	bool IsOpen();

	bool IsReadOnly();

	bool IsEncrypted();

	bool IsCompressed();

	object GetTag();

	string GetName();

	System.IO.Stream GetStream();
}

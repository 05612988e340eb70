/// <summary>
/// Byte source exposing metadata, a Stream, an offset and an availability flag.
/// </summary>
internal interface IByteSource
{
	mmd GetMetadata();

	System.IO.Stream OpenStream();

	int GetOffset();

	bool IsAvailable();
}

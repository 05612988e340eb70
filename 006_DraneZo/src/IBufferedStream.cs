/// <summary>
/// Exposes an in-memory buffer together with a list of integer indexes and a settable compressed
/// flag.
/// </summary>
internal interface IBufferedStream
{
	System.IO.MemoryStream GetBuffer();
	System.Collections.Generic.List<int> GetIndexes();
	bool IsCompressed();
	void SetCompressed(bool value);
}

/// <summary>
/// Stream source that reports joj info, length and seekability and opens a Stream.
/// </summary>
internal interface IStreamSource
{
	joj GetInfo();
	System.IO.Stream OpenStream();
	int GetLength();
	bool IsSeekable();
}

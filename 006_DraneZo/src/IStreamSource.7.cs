/// <summary>
/// Reports read, write, seek and open status, a handle and name, and opens a stream.
/// </summary>
internal interface IStreamSource
{
	bool CanRead();

	bool CanWrite();

	bool CanSeek();

	bool IsOpen();

	object GetHandle();

	string GetName();

	System.IO.Stream OpenStream();
}

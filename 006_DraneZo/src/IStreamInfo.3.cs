/// <summary>
/// Contract that reports a stream's length and StreamHandle, and closes the stream.
/// </summary>
internal interface IStreamInfo
{
	void Close();

	long GetLength();

	StreamHandle GetHandle();
}

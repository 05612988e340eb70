/// <summary>
/// Stream view offering read and seek checks, length, position, progress as a double, and flush.
/// </summary>
internal interface ISeekableStream
{
	IStateList GetHandle();

	IByteBuffer GetParent();

	bool CanRead();

	long GetLength();

	long GetPosition();

	double GetProgress();

	bool CanSeek();

	void Seek(long offset, System.IO.SeekOrigin origin);

	void Flush();
}

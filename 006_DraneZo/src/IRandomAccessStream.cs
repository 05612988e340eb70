/*
 * A stream contract with reader and writer access, position, length, duration, closed state,
 * seeking relative to a SeekOrigin, and flushing.
 */
using System.IO;

internal interface IRandomAccessStream
{
	IEditState GetReader();

	IParser GetWriter();

	bool CanSeek();

	long GetPosition();

	long GetLength();

	double GetDuration();

	bool IsClosed();

	void Seek(long p0, SeekOrigin p1);

	void Flush();
}

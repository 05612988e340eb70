/*
 * Disposable byte sink: two Write overloads, WriteCount returning an int through out, Flush, Seek
 * and read/write capability checks.
 */
using System;

internal interface IByteWriter2 : IDisposable
{
	void Write(byte[] p0);

	void Write(byte[] p0, int p1);

	void WriteCount(byte[] p0, out int p1);

	void Flush();

	void Seek(int p0);

	bool CanRead();

	bool CanWrite();
}

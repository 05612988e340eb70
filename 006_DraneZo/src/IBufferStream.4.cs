/*
 * Disposable stream contract that writes byte or ushort arrays and reads into a caller's byte
 * array, returning an int through an out parameter, with Flush, Seek and open and end-of-stream
 * checks.
 */
using System;

interface IBufferStream : IDisposable
{
	void Write(byte[] p0);

	void Write(ushort[] p0);

	void ReadBytes(byte[] p0, out int p1);

	void Flush();

	void Seek(int p0);

	bool IsOpen();

	bool IsEndOfStream();
}

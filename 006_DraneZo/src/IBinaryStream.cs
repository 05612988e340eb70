/*
 * A disposable random-access stream that adds single-byte reads and writes of strings, bytes,
 * chars and arrays.
 */
using System;

internal interface IBinaryStream : IDisposable, IRandomAccessStream
{
	byte ReadByte();

	void Write(string p0);

	void Write(byte p0);

	void Write(byte[] p0);

	void Write(char p0);

	void Write(char[] p0);

	void Write(byte[] p0, int p1, int p2);
}

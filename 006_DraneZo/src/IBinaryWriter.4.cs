/*
 * Disposable writer over lnd for strings, bytes, characters and byte ranges, which can also read a
 * single byte.
 */
using System;

internal interface IBinaryWriter : IDisposable, lnd
{
	byte ReadByte();

	void Write(string value);

	void Write(byte value);

	void Write(byte[] buffer);

	void Write(char value);

	void Write(char[] chars);

	void Write(byte[] buffer, int index, int count);
}

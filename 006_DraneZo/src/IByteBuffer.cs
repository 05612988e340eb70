/*
 * Disposable indexed byte buffer supporting reads, in-place exchange by ref, flushing and copying.
 */
using System;

internal interface IByteBuffer : IDisposable
{
	int Length();

	void TryReadByte(int index, out byte value);

	void ExchangeByte(int index, ref byte value);

	void Flush();

	IByteBuffer Copy();
}

/*
 * Disposable reader of integers and indexed bytes, with reset and cloning.
 */
using System;

internal interface IByteReader : IDisposable {
	int ReadInt();

	void GetByte(int p0, out byte p1);

	void UpdateByte(int p0, ref byte p1);

	void Reset();

	IByteReader Clone();
}

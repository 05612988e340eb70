/*
 * Disposable, named reader contract that moves between integer indices, sets a size and reads
 * substrings by start and length.
 */
using System;

internal interface IBufferReader : IDisposable, INameProvider4
{
	int GetFirstIndex();

	int GetLastIndex();

	int GetNextIndex();

	int Begin();

	void Reset();

	int GetSize();

	int SetSize(int index);

	string ReadRange(int start, int length);
}

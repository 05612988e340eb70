/*
 * Disposable buffer view reporting position, length, capacity and flags, with index access and
 * substring extraction.
 */
using System;

internal interface IBufferWindow : IDisposable, ItemMeta
{
	int Position();

	int Length();

	int Capacity();

	int Flags();

	void Clear();

	int Index();

	int Index(int value);

	string Substring(int start, int length);
}

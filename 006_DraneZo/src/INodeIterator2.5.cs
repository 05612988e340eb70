/*
 * Disposable iterator contract with an int position and an int length, each settable.
 */
using System;

internal interface INodeIterator2 : ITreeBuilder, IToggleSink, IDisposable, IItemSource2
{
	int GetPosition();
	void SetPosition(int position);
	int GetLength();
	void SetLength(int length);
}

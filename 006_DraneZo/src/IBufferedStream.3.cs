/*
 * Disposable buffered stream state as getter and setter pairs: capacity, open flag, position,
 * length, and front and back wsk buffers.
 */
using System;

internal interface IBufferedStream : rwr, IDocumentReader, INode2, IDisposable
{
	int GetCapacity();

	void SetCapacity(int capacity);

	wsk GetBuffer();

	void SetBuffer(wsk buffer);

	bool IsOpen();

	void SetOpen(bool open);

	int GetPosition();

	void SetPosition(int position);

	int GetLength();

	void SetLength(int length);

	wsk GetBackBuffer();

	void SetBackBuffer(wsk buffer);
}

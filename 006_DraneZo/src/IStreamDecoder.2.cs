/*
 * Disposable decoder that reports position, length, width and height. It can reset, read one item
 * or a counted run, and read a string by offset and length.
 */
using System;
internal interface IStreamDecoder : IDisposable, IIdentifiable
{
	int GetPosition();
	int GetLength();
	int GetWidth();
	int GetHeight();
	void Reset();
	int Read();
	int Read(int count);
	string ReadString(int offset, int length);
}

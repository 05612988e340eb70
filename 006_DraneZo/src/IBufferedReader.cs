/*
 * Disposable oau reader that reports its position, length, capacity and available count, and reads
 * singly, by count, or as a string over a start and length.
 */
using System;

internal interface IBufferedReader : IDisposable, oau
{
	int GetPosition();

	int GetLength();

	int GetCapacity();

	int GetAvailable();

	void Skip();

	int Read();

	int Read(int count);

	string ReadString(int start, int length);
}

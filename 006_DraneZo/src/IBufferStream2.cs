/*
 * Disposable byte stream: position and length queries, array reads and writes, flush, reset and an
 * end-of-stream test.
 */
using System;
internal interface IBufferStream2 : System.IDisposable
{
int GetPosition();
int GetLength();
IBufferOperations GetOperations();
int Read(byte[] buffer);
void Write(byte[] buffer);
void Flush();
void Reset();
void Close();
bool IsEndOfStream();
}

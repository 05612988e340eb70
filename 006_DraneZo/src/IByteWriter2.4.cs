/*
 * Disposable byte channel contract with write, read, flush and skip operations, plus checks for
 * whether reading and writing are possible.
 */
using System;

internal interface IByteWriter2 : IDisposable
{
    void Write(byte[] data);
    void Write(byte[] data, int count);
    void Read(byte[] buffer, out int count);
    void Flush();
    void Skip(int count);
    bool CanRead();
    bool CanWrite();
}

/*
 * Disposable writer of bytes or ushort words, with flush, skip and end-of-stream checks.
 */
using System;
internal interface IStreamWriter : IDisposable
{
    void Write(byte[] data);
    void Write(ushort[] data);
    void Write(byte[] data, out int written);
    void Flush();
    void Skip(int count);
    bool CanWrite();
    bool IsEndOfStream();
}

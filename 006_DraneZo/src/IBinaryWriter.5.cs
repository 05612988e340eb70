/*
 * Disposable byte sink with block writes, skipping, flushing, and open and writable checks.
 */
using System;

internal interface IBinaryWriter : IDisposable
{
    void Write(byte[] data);

    void Write(ushort[] data);

    void WriteBlock(byte[] data, out int written);

    void Flush();

    void Skip(int count);

    bool IsOpen();

    bool CanWrite();
}

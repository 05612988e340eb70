/*
 * Declares a disposable byte-stream contract that combines writing, reading, seeking and flushing,
 * with checks for whether reading and writing are possible; Read hands back its count through an
 * out parameter.
 */
using System;

interface IBinaryStreamWriter : IDisposable
{
    void Write(byte[] buffer);

    void Write(byte[] buffer, int count);

    void Read(byte[] buffer, out int count);

    void Flush();

    void Seek(int position);

    bool CanRead();

    bool CanWrite();
}

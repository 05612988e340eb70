/*
 * A disposable stream that writes byte or ushort arrays, reads into a caller's buffer while
 * reporting the count through an out parameter, flushes, seeks to an int position, and reports
 * read and write support.
 */
using System;

internal interface IDataStream : IDisposable
{
    void Write(byte[] data);
    void Write(ushort[] data);
    void Read(byte[] buffer, out int count);
    void Flush();
    void Seek(int position);
    bool CanRead();
    bool CanWrite();
}

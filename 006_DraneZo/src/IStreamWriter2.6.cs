/*
 * Disposable stream contract: reads into caller buffers, flushing, setting the position, and
 * end-of-data and open checks.
 */
using System;

internal interface IStreamWriter2 : IDisposable
{
    void ReadBit(byte[] buffer);

    void ReadBits(byte[] buffer, int count);

    void ReadInto(byte[] buffer, out int count);

    void Flush();
    
    void SetPosition(int position);

    bool IsAtEnd();

    bool IsOpen();
}

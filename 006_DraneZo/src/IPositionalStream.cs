/*
 * A stream view with position, length, a double progress value, read and seek capability checks,
 * Seek, Flush, and accessors for a state stack and a data block.
 */
using System.IO;

internal interface IPositionalStream
{
    IGraphicsStateStack GetBuffer();
    IDataBlock GetInfo();
    bool CanRead();
    long GetPosition();
    long GetLength();
    double GetProgress();
    bool CanSeek();
    void Seek(long offset, SeekOrigin origin);
    void Flush();
}

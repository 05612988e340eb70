/*
 * Stream-like access with read and seek capability checks, a long position and length, a double
 * duration, Seek by SeekOrigin, and Flush.
 */
using System.IO;

internal interface IStreamAccess
{
    ISelectionState GetHandle();

    IBinaryPayload GetBuffer();

    bool CanRead();

    long GetPosition();

    long GetLength();

    double GetDuration();

    bool CanSeek();

    void Seek(long p0, SeekOrigin p1);

    void Flush();
}

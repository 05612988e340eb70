/*
 * Stream-like reader with a position, a length, an end-of-stream check and Seek. Seek uses
 * SeekOrigin from System.IO, so offsets are counted from the begin, the current position or the
 * end.
 */
using System.IO;

#pragma warning disable 1591

internal interface IFileStream
{
    ISelectionRange GetContext();

    IBinaryPayload GetReader();

    bool IsOpen();

    long GetPosition();

    long GetLength();

    double GetVersion();

    bool IsEndOfStream();

    void Seek(long offset, SeekOrigin origin);

    void Close();
}

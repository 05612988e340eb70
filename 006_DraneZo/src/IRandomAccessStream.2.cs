/// <summary>
/// Seekable stream wrapper with separate reader and writer, long position and length, progress as a
/// double, and Seek by SeekOrigin.
/// </summary>
internal interface IRandomAccessStream
{
    StreamReaderBase GetReader();
    StreamWriterBase GetWriter();
    bool CanSeek();
    long GetPosition();
    long GetLength();
    double GetProgress();
    bool IsEndOfStream();
    void Seek(long offset, System.IO.SeekOrigin origin);
    void Flush();
}

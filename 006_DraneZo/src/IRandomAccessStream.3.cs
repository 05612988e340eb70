/// <summary>
/// Stream contract with position, length, progress, read and write checks, seeking by SeekOrigin,
/// flushing, and accessors for a reader and data.
/// </summary>
internal interface IRandomAccessStream
{
    IBooleanState GetReader();
    IDataHolder GetData();
    bool CanRead();
    long GetPosition();
    long GetLength();
    double GetProgress();
    bool CanWrite();
    void Seek(long offset, System.IO.SeekOrigin origin);
    void Flush();
}

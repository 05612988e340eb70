/// <summary>
/// Reports a stream's info, attributes, open state, position, length and ratio, and supports
/// seeking and closing.
/// </summary>
internal interface IFileStream
{
    IShapeContainer GetInfo();
    IByteBuffer GetAttributes();
    bool IsOpen();
    long GetPosition();
    long GetLength();
    double GetRatio();
    bool CanSeek();
    void Seek(long offset, System.IO.SeekOrigin origin);
    void Close();
}

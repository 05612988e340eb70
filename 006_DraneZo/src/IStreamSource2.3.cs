/// <summary>
/// Stream source that reports its font format, length and writability, and opens a stream.
/// </summary>
internal interface IStreamSource2
{
    FontFormat GetStreamInfo();
    System.IO.Stream OpenStream();
    int GetLength();
    bool IsWritable();
}

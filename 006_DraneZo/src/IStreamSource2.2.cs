/// <summary>
/// Describes a named stream source's read, write, seek and disposed state and its value, and opens
/// its stream.
/// </summary>
internal interface IStreamSource2
{
    bool CanRead();
    bool CanWrite();
    bool CanSeek();
    bool IsDisposed();
    object GetValue();
    string GetName();
    System.IO.Stream OpenStream();
}

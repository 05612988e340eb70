/// <summary>
/// Disposable byte stream that writes whole or counted buffers, reads with an out count, flushes,
/// skips, and reports end and pending data.
/// </summary>
internal interface IByteStream : System.IDisposable
{
    void WriteBytes(byte[] buffer);
    void WriteBytesCount(byte[] buffer, int count);
    void ReadBytes(byte[] buffer, out int count);
    void Flush();
    void Skip(int count);
    bool IsEndOfStream();
    bool HasPendingData();
}

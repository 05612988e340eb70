/// <summary>
/// Declares a disposable byte stream with writes, reads that report a count, flush, seek to an int
/// position, and open and end checks.
/// </summary>
internal interface IByteStream : System.IDisposable {
    void WriteBytes(byte[] buffer);

    void WriteBytes(byte[] buffer, int count);

    void ReadBytes(byte[] buffer, out int bytesRead);

    void Flush();

    void Seek(int position);

    bool IsOpen();

    bool IsEnd();
}

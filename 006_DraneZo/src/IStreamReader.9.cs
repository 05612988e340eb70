/// <summary>
/// Disposable stream that writes byte or ushort arrays and reads into a buffer, reporting the count
/// through an out parameter. It also resets, seeks and reports whether it can read or seek.
/// </summary>
internal interface IStreamReader : System.IDisposable
{
    void Write(byte[] data);
    void Write(ushort[] data);
    void ReadBytes(byte[] buffer, out int bytesRead);
    void Reset();
    void Seek(int position);
    bool GetCanRead();
    bool GetCanSeek();
}

/// <summary>
/// Disposable binary stream contract offering position, length, a header, byte-array reads and
/// writes, seeking, flushing, resetting and an end-of-data test.
/// </summary>
internal interface IBinaryStream : System.IDisposable
{
    int ReadPosition();
    int GetLength();
    IMathOps GetHeader();
    int ReadBytes(byte[] buffer);
    void WriteBytes(byte[] buffer);
    void Flush();
    void Seek();
    void Reset();
    bool IsAtEnd();
}

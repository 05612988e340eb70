/// <summary>
/// Sink that accepts single bytes or chars and counted buffers, with each write reporting a bool
/// result.
/// </summary>
interface IByteSink
{
    bool Write(byte value);
    bool Write(byte[] buffer, int count);
    bool Write(char value);
    bool Write(char[] buffer, int count);
    bool TryWrite(byte[] buffer, int count);
    int GetWrittenCount();
    void Copy(byte[] source, byte[] destination);
}

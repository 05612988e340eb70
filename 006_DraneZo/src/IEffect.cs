/// <summary>
/// Disposable random-access stream contract. It reads single bytes and writes strings, bytes,
/// characters and byte ranges, with Task-returning versions of the string, array and range writes.
/// </summary>
internal interface IEffect : global::System.IDisposable, global::IRandomAccessStream
{
    byte ReadByte();
    void Write(string text);
    void WriteByte(byte value);
    void WriteBytes(byte[] buffer);
    void WriteChar(char value);
    void WriteChars(char[] buffer);
    void WriteRange(byte[] buffer, int offset, int count);
    global::System.Threading.Tasks.Task WriteAsync(string text);
    global::System.Threading.Tasks.Task WriteBytesAsync(byte[] buffer);
    global::System.Threading.Tasks.Task WriteCharsAsync(char[] buffer);
    global::System.Threading.Tasks.Task WriteRangeAsync(byte[] buffer, int offset, int count);
}

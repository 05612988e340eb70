/// <summary>
/// Disposable write contract over a positional stream that can also read back a single byte.
/// Strings, single bytes, characters, whole byte and char arrays, and byte-array slices given by
/// offset and count each have a synchronous Write and a Task-returning WriteAsync with the same
/// parameters.
/// </summary>
internal interface IBinaryWriter2 : System.IDisposable, IPositionalStream {
    byte ReadByte();
    void Write(string text);
    void Write(byte value);
    void Write(byte[] buffer);
    void Write(char value);
    void Write(char[] chars);
    void Write(byte[] buffer, int offset, int count);
    System.Threading.Tasks.Task WriteAsync(string text);
    System.Threading.Tasks.Task WriteAsync(byte value);
    System.Threading.Tasks.Task WriteAsync(byte[] buffer);
    System.Threading.Tasks.Task WriteAsync(char value);
    System.Threading.Tasks.Task WriteAsync(char[] chars);
    System.Threading.Tasks.Task WriteAsync(byte[] buffer, int offset, int count);
}

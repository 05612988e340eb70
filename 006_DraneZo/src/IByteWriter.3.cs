/// <summary>
/// Disposable writer with synchronous and Task-returning Write overloads for strings, bytes, chars
/// and arrays, a slice form that takes an offset and a count, and a ReadByte.
/// </summary>
internal interface IByteWriter : System.IDisposable, IFileStream { byte ReadByte(); void Write(string value); void Write(byte value); void Write(byte[] buffer); void Write(char value); void Write(char[] buffer); void Write(byte[] buffer, int offset, int count); System.Threading.Tasks.Task WriteAsync(string value); System.Threading.Tasks.Task WriteAsync(byte value); System.Threading.Tasks.Task WriteAsync(byte[] buffer); System.Threading.Tasks.Task WriteAsync(char value); System.Threading.Tasks.Task WriteAsync(char[] buffer); System.Threading.Tasks.Task WriteAsync(byte[] buffer, int offset, int count); }

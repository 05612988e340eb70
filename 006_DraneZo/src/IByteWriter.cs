/*
 * Disposable readable stream that can also write and peek bytes; each Write overload for strings,
 * chars, bytes and arrays has a Task-returning async twin.
 */
using System.Threading.Tasks;

internal interface IByteWriter : System.IDisposable, IReadableStream
{
  byte PeekByte();

  void Write(string text);

  void Write(byte value);

  void Write(byte[] buffer);

  void Write(char value);

  void Write(char[] chars);

  /// <summary>
  /// Slice form: writes count bytes of buffer starting at offset, not the whole array.
  /// </summary>
  void Write(byte[] buffer, int offset, int count);

  Task WriteAsync(string text);

  Task WriteAsync(byte value);

  Task WriteAsync(byte[] buffer);

  Task WriteAsync(char value);

  Task WriteAsync(char[] chars);

  Task WriteAsync(byte[] buffer, int offset, int count);
}

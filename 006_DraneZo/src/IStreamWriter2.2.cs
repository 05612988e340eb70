/*
 * Disposable stream writer with string, byte, char, array and ranged writes, plus a single-byte
 * read.
 */
using System;
using System.Threading.Tasks;

internal interface IStreamWriter2 : IDisposable, IStreamAccess
{
    byte ReadByte();
    void Write(string value);
    void WriteByte(byte value);
    void WriteBytes(byte[] buffer);
    void WriteChar(char value);
    void WriteChars(char[] buffer);
    void WriteBytesRange(byte[] buffer, int offset, int count);
    /// <summary>
    /// Each async method matches the synchronous one above with the same parameters and returns a
    /// Task that the caller awaits for completion.
    /// </summary>
    Task WriteAsync(string value);
    Task WriteByteAsync(byte value);
    Task WriteBytesAsync(byte[] buffer);
    Task WriteCharAsync(char value);
    Task WriteCharsAsync(char[] buffer);
    Task WriteBytesRangeAsync(byte[] buffer, int offset, int count);
}

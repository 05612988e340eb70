/*
 * Disposable random-access stream contract that adds a single-byte read to synchronous and
 * Task-returning writes of strings, bytes, chars, char arrays and byte ranges.
 */
using System;
using System.Threading.Tasks;

interface IBinaryWriter : IDisposable, IRandomAccessStream
{
    byte ReadByte();

    void WriteString(string value);

    void WriteByte(byte value);

    void WriteBytes(byte[] buffer);

    void WriteChar(char value);

    void WriteCharArray(char[] chars);

    void WriteBytesRange(byte[] buffer, int offset, int count);

    Task WriteAsync(string value);

    Task WriteAsync(byte[] buffer);

    Task WriteAsync(char[] chars);

    Task WriteAsync(byte[] buffer, int offset, int count);
}

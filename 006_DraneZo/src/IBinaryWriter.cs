/*
 * Combines a disposable random-access stream with reading one byte and writing strings, bytes,
 * chars and buffer slices, each write having a synchronous and a Task-returning form.
 */
using System;
using System.Threading.Tasks;

internal interface IBinaryWriter : IDisposable, IRandomAccessStream
{
    byte ReadByte();
    void Write(string value);
    void Write(byte value);
    void Write(byte[] value);
    void Write(char value);
    void Write(char[] value);
    void Write(byte[] buffer, int offset, int count);
    Task WriteAsync(string value);
    Task WriteAsync(byte value);
    Task WriteAsync(byte[] value);
    Task WriteAsync(char value);
    Task WriteAsync(char[] value);
    Task WriteAsync(byte[] buffer, int offset, int count);
}

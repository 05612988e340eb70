/*
 * Declares a disposable sink that can also read one byte. It offers synchronous and Task-returning
 * writes for strings, bytes, chars, whole buffers and buffer slices.
 */
using System;
using System.Threading.Tasks;

internal interface IByteSink : IDisposable, IStreamSource
{
    byte ReadByte();

    void Write(string text);

    void Write(byte value);

    void Write(byte[] buffer);

    void Write(char value);

    void Write(char[] buffer);

    void Write(byte[] buffer, int offset, int count);

    void WriteLine(string text);

    Task WriteAsync2(string text);

    Task WriteAsync(string text);

    Task WriteAsync(byte[] buffer);

    Task WriteAsync(char[] buffer);

    Task WriteAsync(byte[] buffer, int offset, int count);
}

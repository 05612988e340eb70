/*
 * Disposable writer with stream access whose synchronous byte, char, text and ranged-array writes
 * each have a Task-returning async twin; it also declares ReadByte.
 */
using System;
using System.Threading.Tasks;

internal interface IByteWriter : IDisposable, IStreamAccess
{
    byte ReadByte();

    void WriteText(string p0);

    void WriteByte(byte p0);

    void WriteBytes(byte[] p0);

    void WriteChar(char p0);

    void WriteChars(char[] p0);

    void WriteBytes(byte[] p0, int p1, int p2);

    Task WriteTextAsync(string p0);

    Task WriteByteAsync(byte p0);

    Task WriteBytesAsync(byte[] p0);

    Task WriteCharAsync(char p0);

    Task WriteCharsAsync(char[] p0);

    Task WriteBytesAsync(byte[] p0, int p1, int p2);
}

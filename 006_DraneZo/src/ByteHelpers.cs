/*
 * Static helpers for right shifts that fill with zeros, for copying characters from a text reader
 * into a byte buffer, and for UTF-8 conversion between strings, bytes and chars.
 */
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using System.Data.SqlTypes;
using System.Security.Cryptography;
using System.Reflection.Emit;

internal sealed class ByteHelpers {
    /// <summary>
    /// &gt;&gt;&gt; fills the vacated high bits with zeros, so UnsignedShiftRight(-1, 28) gives 15
    /// rather than -1.
    /// </summary>
    public static int UnsignedShiftRight(int value, int shift)
    { return value >>> shift; }
    public static long UnsignedShiftRight(long value, int shift)
    { return value >>> shift; }
    public static int ReadIntoBytes(System.IO.TextReader reader, byte[] buffer, int offset, int count)
    {
        if (buffer.Length == 0) { return 0; }
        // Returns -1 only when the reader yields no chars; each char that is read is then narrowed
        // to its low 8 bits.
        char[] chars = new char[buffer.Length]; int read = reader.Read(chars, offset, count); if (read == 0) { return -1; }
        for (int index = offset; index < offset + read; index++) { buffer[index] = (byte)chars[index]; } return read;
    }
    internal static byte[] GetUtf8Bytes(string text)
    { return System.Text.Encoding.UTF8.GetBytes(text); }
    internal static char[] GetUtf8Chars(byte[] bytes)
    { return System.Text.Encoding.UTF8.GetChars(bytes); }
}

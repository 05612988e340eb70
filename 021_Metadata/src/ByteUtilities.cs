/*
 * Static helpers for zero-filling right shifts and text-to-byte conversion, via UTF-8 or by
 * truncating chars.
 */
using System.IO;
using System.Text;

internal sealed class ByteUtilities
{
    /// <summary>
    /// -8 shifted by 28 gives 15, not -1.
    /// </summary>
    public static int UnsignedShiftRight(int value, int shift) { return (int)((uint)value >> shift); }
    /// <summary>
    /// Returns -1 at end of stream; each char keeps its low byte only.
    /// </summary>
    public static int ReadCharsToBytes(TextReader reader, byte[] buffer, int offset, int count) { if (buffer.Length == 0) return 0; char[] chars = new char[buffer.Length]; int read = reader.Read(chars, offset, count); if (read == 0) return -1; for (int i = offset; i < (offset + read); i++) { buffer[i] = (byte)chars[i]; } return read; }
	internal static byte[] GetUtf8Bytes(string text) { return Encoding.UTF8.GetBytes(text); }
	internal static char[] GetUtf8Chars(byte[] bytes) { return Encoding.UTF8.GetChars(bytes); }
}

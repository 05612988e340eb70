/*
 * Collects stateless static helpers used across the program. They cover little-endian byte
 * writing, stream copying, alignment and peeking, and reading whole streams, files or an embedded
 * resource into byte arrays. They also cover string tests and hex formatting, argument validation
 * that throws standard exceptions, clamping and rounding, and conversion between DateTime and
 * epoch-offset ticks. Several stream helpers build on CopyStream, and those that read Position or
 * Length need a seekable stream.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

internal sealed class UtilityHelpers
{
    /// <summary>
    /// Offset in DateTime ticks that TicksToDateTime adds and DateTimeToTicks subtracts, so stored
    /// tick 0 maps to this DateTime.
    /// </summary>
    private const long FileTimeEpochTicks = 504911232000000000L;

    private static readonly char[] CommaDecimalSeparators;
    private static readonly char[] DotDecimalSeparators;
    private static readonly char[] HexChars;
    public static readonly byte[] PayloadBytes;

    /// <summary>
    /// Returns the text between delimiters and each delimiter as its own entry, dropping any entry
    /// that is empty after trimming, though kept text is not trimmed. For example, "a, b" split on
    /// ',' gives "a", "," and " b". A whitespace delimiter is therefore never returned.
    /// </summary>
    public static string[] SplitWithDelimiters(string value, char[] delimiters)
    {
        if (!HasLength(value))
        {
            return new string[0];
        }

        List<string> parts = new List<string>();
        int position = 0;
        while (position < value.Length)
        {
            int index = value.IndexOfAny(delimiters, position);
            if (index == position)
            {
                if (value.Substring(position, 1).Trim().Length > 0)
                {
                    parts.Add(value.Substring(position, 1));
                }
                position++;
            }
            else
            {
                if (index < 0)
                {
                    if (value.Substring(position).Trim().Length > 0)
                    {
                        parts.Add(value.Substring(position));
                    }
                    break;
                }

                if (value.Substring(position, index - position).Trim().Length > 0)
                {
                    parts.Add(value.Substring(position, index - position));
                }
                if (value.Substring(index, 1).Trim().Length > 0)
                {
                    parts.Add(value.Substring(index, 1));
                }
                position = index + 1;
            }
        }
        return parts.ToArray();
    }

    /// <summary>
    /// Writes the low byte first, so 0x01020304 fills buffer[offset..offset+3] with 04 03 02 01.
    /// </summary>
    public static void WriteInt32LittleEndian(int value, byte[] buffer, int offset)
    {
        for (int i = 0; i < 4; i++)
        {
            buffer[offset + i] = (byte)value;
            value >>= 8;
        }
    }

    public static void WriteUInt32LittleEndian(uint value, Stream stream)
    {
        for (int i = 0; i < 4; i++)
        {
            stream.WriteByte((byte)value);
            value >>= 8;
        }
    }

    /// <summary>
    /// Each char is cast to a byte, so only its low eight bits are written.
    /// </summary>
    public static void WriteAsciiString(string value, Stream stream)
    {
        for (int i = 0; i < value.Length; i++)
        {
            stream.WriteByte((byte)value[i]);
        }
    }

    public static bool IsOdd(long value)
    {
        return (value & 1L) != 0L;
    }

    /// <summary>
    /// For non-negative input this is the ceiling of value / divisor, so 10 and 4 give 3. The
    /// result is narrowed to int.
    /// </summary>
    public static int DivideRoundUp(long value, int divisor)
    {
        long result = value / divisor;
        if (value % divisor != 0L)
        {
            result++;
        }
        return (int)result;
    }

    public static int RoundUpToMultiple(long value, int multiple)
    {
        // For example, 10 with multiple 4 gives 12.
        return DivideRoundUp(value, multiple) * multiple;
    }

    /// <summary>
    /// Moves Position forward to the next multiple of alignment and grows the stream first when
    /// that point lies past its end. For example, position 5 with alignment 4 moves to 8.
    /// </summary>
    public static void AlignPosition(Stream stream, int alignment)
    {
        int aligned = RoundUpToMultiple(stream.Position, alignment);
        if (stream.Length < aligned)
        {
            stream.SetLength(aligned);
        }
        stream.Position = aligned;
    }

    /// <summary>
    /// Reads from the current position and then restores it. Read may return fewer bytes than asked
    /// for, and any unread slots stay zero.
    /// </summary>
    public static byte[] PeekBytes(Stream stream, int count)
    {
        long position = stream.Position;
        byte[] buffer = new byte[count];
        stream.Read(buffer, 0, buffer.Length);
        stream.Position = position;
        return buffer;
    }

    /// <summary>
    /// Copies from the source's current position to its end in 4096-byte chunks, stopping when Read
    /// returns 0. Neither stream is rewound.
    /// </summary>
    public static void CopyStream(Stream source, Stream destination)
    {
        if (source == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580498815));
        }
        if (destination == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580498800));
        }

        byte[] buffer = new byte[4096];
        while (true)
        {
            int read = source.Read(buffer, 0, buffer.Length);
            if (read <= 0)
            {
                break;
            }
            destination.Write(buffer, 0, read);
        }
    }

    public static async Task CopyStreamAsync(Stream source, Stream destination)
    {
        if (source == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580498783));
        }
        if (destination == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580498799));
        }

        byte[] buffer = new byte[4096];
        while (true)
        {
            // ConfigureAwait(false) lets each continuation run without returning to the caller's
            // synchronization context.
            int read = await source.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false);
            if (read <= 0)
            {
                break;
            }
            await destination.WriteAsync(buffer, 0, read).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// A MemoryStream is returned as the same instance, not a copy. Any other stream is copied from
    /// its current position, and its position is restored afterwards. The new stream is left
    /// positioned at its end.
    /// </summary>
    public static MemoryStream ToMemoryStream(Stream stream)
    {
        MemoryStream memoryStream = stream as MemoryStream;
        if (memoryStream != null)
        {
            return memoryStream;
        }

        MemoryStream result = new MemoryStream((int)stream.Length);
        long position = stream.Position;
        CopyStream(stream, result);
        stream.Position = position;
        return result;
    }

    public static byte[] ReadAllBytes(Stream stream)
    {
        if (stream == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580498693));
        }

        // The array is sized from Length and filled through a MemoryStream wrapped around it, so
        // the bytes land directly in the returned array. The source is rewound to 0 first, so the
        // whole stream is read whatever its earlier position.
        byte[] bytes = new byte[(int)stream.Length];
        using (MemoryStream memoryStream = new MemoryStream(bytes))
        {
            stream.Position = 0L;
            CopyStream(stream, memoryStream);
            return bytes;
        }
    }

    public static void CopyFileToStream(string path, Stream destination)
    {
        using (Stream source = File.OpenRead(path))
        {
            CopyStream(source, destination);
        }
    }

    public static byte[] ReadFileBytes(string path)
    {
        using (Stream source = File.OpenRead(path))
        {
            return ReadAllBytes(source);
        }
    }

    [SkipPortAttribute(true)]
    public static Stream GetEmbeddedStream()
    {
        // Opens a resource of the executing assembly through Environment2.OpenResource. The caller
        // owns the returned stream, and ReadEmbeddedBytes disposes of it.
        return Environment2.OpenResource(StringDecoder2.GetString(1580498718), StringDecoder2.GetString(1580498722), Assembly.GetExecutingAssembly());
    }

    [SkipPortAttribute(true)]
    public static byte[] ReadEmbeddedBytes()
    {
        using (Stream stream = GetEmbeddedStream())
        {
            return ReadAllBytes(stream);
        }
    }

    /// <summary>
    /// Invalid components, such as month 13 or day 30 in February, yield DateTime.MinValue instead
    /// of an exception.
    /// </summary>
    public static DateTime SafeCreateDateTime(int year, int month, int day, int hour, int minute, int second, int millisecond)
    {
        try
        {
            return new DateTime(year, month, day, hour, minute, second, millisecond);
        }
        catch (Exception)
        {
            return DateTime.MinValue;
        }
    }

    /// <summary>
    /// Negative ticks throw ArgumentOutOfRangeException naming paramName. DateTimeToTicks is the
    /// exact inverse.
    /// </summary>
    public static DateTime TicksToDateTime(long ticks, string paramName)
    {
        if (ticks < 0L)
        {
            throw new ArgumentOutOfRangeException(paramName);
        }
        return new DateTime(ticks + FileTimeEpochTicks);
    }

    public static long DateTimeToTicks(DateTime value, string paramName)
    {
        long ticks = value.Ticks - FileTimeEpochTicks;
        if (ticks < 0L)
        {
            throw new ArgumentOutOfRangeException(paramName);
        }
        return ticks;
    }

    [PortingNoteAttribute4("Don't need this logging method in Java.")]
    public static string DumpFields(object value, string title)
    {
        StringBuilder builder = new StringBuilder();
        builder.AppendFormat(StringDecoder2.GetString(1580498890), title);
        // GetFields() with no arguments lists public fields only. Each field's value is passed to
        // the format twice.
        foreach (FieldInfo field in value.GetType().GetFields())
        {
            builder.AppendFormat(StringDecoder2.GetString(1580498901), field.Name, field.GetValue(value), field.GetValue(value));
        }
        builder.AppendFormat(StringDecoder2.GetString(1580498941), title);
        return builder.ToString();
    }

    public static bool HasLength(string value)
    {
        if (value == null)
        {
            return false;
        }
        return value.Length > 0;
    }

    public static bool IsAscii(string value)
    {
        for (int i = 0; i < value.Length; i++)
        {
            if (value[i] > 127)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Strings that are null, at most 3 characters long, or no longer than maxLength come back
    /// unchanged. Otherwise the first maxLength − 3 characters are put into a format string, so a
    /// 10-character value with maxLength 8 keeps 5 characters. A maxLength below 3 makes Substring
    /// throw.
    /// </summary>
    public static string TruncateWithEllipsis(string value, int maxLength)
    {
        if (value == null || value.Length <= 3 || value.Length <= maxLength)
        {
            return value;
        }
        return string.Format(StringDecoder2.GetString(1580498931), value.Substring(0, maxLength - 3));
    }

    public static string NullToEmpty(string value)
    {
        if (value == null)
        {
            return string.Empty;
        }
        return value;
    }

    public static void RequireNonEmpty(string value, string paramName)
    {
        if (!HasLength(value))
        {
            throw new ArgumentException(StringDecoder2.GetString(1580498822), paramName);
        }
    }

    public static void RequireNotNull(object value, string paramName)
    {
        if (value == null)
        {
            throw new ArgumentNullException(paramName);
        }
    }

    /// <summary>
    /// Both bounds are inclusive.
    /// </summary>
    public static void RequireInRange(int value, int min, int max, string paramName)
    {
        if (value < min || value > max)
        {
            throw new ArgumentOutOfRangeException(paramName, string.Format(StringDecoder2.GetString(1580498867), min, max));
        }
    }

    public static void RequirePositive(int value, string paramName)
    {
        if (value <= 0)
        {
            throw new ArgumentOutOfRangeException(paramName, StringDecoder2.GetString(1580498535));
        }
    }

    /// <summary>
    /// A value below min returns minReplacement and one above max returns maxReplacement, unless
    /// throwOnOutOfRange is set. NaN fails both comparisons and is returned unchanged.
    /// </summary>
    public static double ClampValue(double value, double min, double minReplacement, double max, double maxReplacement, bool throwOnOutOfRange, string paramName)
    {
        if (value < min)
        {
            if (throwOnOutOfRange)
            {
                throw new ArgumentOutOfRangeException(paramName);
            }
            return minReplacement;
        }
        if (value > max)
        {
            if (throwOnOutOfRange)
            {
                throw new ArgumentOutOfRangeException(paramName);
            }
            return maxReplacement;
        }
        return value;
    }

    public static int RoundToInt(double value)
    {
        // Math.Round rounds halves to even by default, so 2.5 gives 2 and 3.5 gives 4.
        return (int)Math.Round(value);
    }

    public static int TruncateToInt(double value)
    {
        // Truncates toward zero, so -2.7 gives -2. The cast from long to int keeps only the low 32
        // bits.
        return (int)(long)value;
    }

    public static bool IsAsciiString(string value)
    {
        for (int i = 0; i < value.Length; i++)
        {
            if (value[i] > 127)
            {
                return false;
            }
        }
        return true;
    }

    public static bool Contains(string value, string part, bool ignoreCase)
    {
        if (ignoreCase)
        {
            // ToUpper uses the current culture, so results can vary with the culture for some
            // letters.
            value = value.ToUpper();
            part = part.ToUpper();
        }
        return value.IndexOf(part) >= 0;
    }

    /// <summary>
    /// Only the space character counts as blank, so a tab makes this false. An empty string returns
    /// true.
    /// </summary>
    public static bool IsBlank(string value)
    {
        int length = value.Length;
        for (int i = 0; i < length; i++)
        {
            if (value[i] != ' ')
            {
                return false;
            }
        }
        return true;
    }

    public static char[] ToCharArray(StringBuilder builder)
    {
        char[] chars = new char[builder.Length];
        builder.CopyTo(0, chars, 0, builder.Length);
        return chars;
    }

    public static bool IsAllWhitespace(string value)
    {
        for (int i = 0; i < value.Length; i++)
        {
            if (!char.IsWhiteSpace(value[i]))
            {
                return false;
            }
        }
        return true;
    }

    public static bool ContainsWhitespace(string value)
    {
        for (int i = 0; i < value.Length; i++)
        {
            if (char.IsWhiteSpace(value[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Does no validation and expects a hex digit. Both 'B' and 'b' give 11, and other characters
    /// give meaningless numbers.
    /// </summary>
    public static int HexDigitValue(char c)
    {
        if (c <= '9')
        {
            return c - '0';
        }
        if (c <= 'F')
        {
            return c - 'A' + 10;
        }
        return c - 'a' + 10;
    }

    public static bool IsHexDigit(char c)
    {
        if (c >= '0' && c <= '9')
        {
            return true;
        }
        if (c >= 'A' && c <= 'F')
        {
            return true;
        }
        return c >= 'a' && c <= 'f';
    }

    public static bool IsAllDigits(string value)
    {
        for (int i = 0; i < value.Length; i++)
        {
            if (!IsDecimalDigit(value[i]))
            {
                return false;
            }
        }
        return true;
    }

    public static bool IsAllHexDigits(string value)
    {
        for (int i = 0; i < value.Length; i++)
        {
            if (!IsHexDigit(value[i]))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// With reverse set, output starts at the last byte of the range and walks back, so {0x12,
    /// 0x34} is written 0x34 first. Each byte is looked up in HexChars through ByteToHexChars.
    /// </summary>
    public static string BytesToHex(byte[] bytes, int offset, int count, bool reverse)
    {
        StringBuilder builder = new StringBuilder(count * 2);
        int step = reverse ? -1 : 1;
        if (reverse)
        {
            offset += count - 1;
        }
        for (int i = 0; i < count; i++)
        {
            builder.Append(ByteToHexChars(bytes[offset]));
            offset += step;
        }
        return builder.ToString();
    }

    public static char[] ByteToHexChars(byte value)
    {
        char[] chars = new char[2];
        // The high nibble comes first, so 0xA7 looks up HexChars[10] and then HexChars[7].
        chars[0] = HexChars[value >> 4 & 15];
        chars[1] = HexChars[value & 15];
        return chars;
    }

    public static string BytesToHex(byte[] bytes)
    {
        return BytesToHex(bytes, 0, bytes.Length, false);
    }

    public static bool AreEqual(string first, string second)
    {
        return StringUtilities.EqualsIgnoreCase(first, second);
    }

    /// <summary>
    /// Also accepts the two sizes with width and height swapped, so 10×20 and 20×10 match at
    /// tolerance 0.
    /// </summary>
    public static bool SizesApproximatelyEqual(SizeF first, SizeF second, double tolerance)
    {
        if (Math.Abs(first.Width - second.Width) <= tolerance && Math.Abs(first.Height - second.Height) <= tolerance)
        {
            return true;
        }
        if (Math.Abs(first.Width - second.Height) <= tolerance && Math.Abs(first.Height - second.Width) <= tolerance)
        {
            return true;
        }
        return false;
    }

    public static bool[] ByteToBits(byte value)
    {
        bool[] bits = new bool[8];
        for (int i = 0; i < bits.Length; i++)
        {
            // Index 0 is the least significant bit, so 0x05 sets bits[0] and bits[2].
            bits[i] = (value & 1 << i) != 0;
        }
        return bits;
    }

    public static byte[] GuidToBigEndianBytes(Guid value)
    {
        // Guid.ToByteArray stores its first three fields little-endian. Reversing the 4-, 2- and
        // 2-byte groups gives the byte order of the Guid's standard string form.
        byte[] bytes = value.ToByteArray();
        Array.Reverse(bytes, 0, 4);
        Array.Reverse(bytes, 4, 2);
        Array.Reverse(bytes, 6, 2);
        return bytes;
    }

    public static char[] GetNumberSeparators()
    {
        if (ValueConverter5.GetDecimalSeparator() == ',')
        {
            return CommaDecimalSeparators;
        }
        return DotDecimalSeparators;
    }

    public static bool CanReadBytes(BinaryReader reader, int count)
    {
        // Compares the bytes left in the base stream with count, which requires a seekable stream.
        return count <= reader.BaseStream.Length - reader.BaseStream.Position;
    }

    private static bool IsDecimalDigit(char c)
    {
        if (c < '0')
        {
            return false;
        }
        return c <= '9';
    }

    public static PointF[] RectangleToPoints(RectangleF rectangle)
    {
        // Corners run top-left, top-right, bottom-right, bottom-left.
        return new PointF[]
        {
            new PointF(rectangle.Left, rectangle.Top),
            new PointF(rectangle.Right, rectangle.Top),
            new PointF(rectangle.Right, rectangle.Bottom),
            new PointF(rectangle.Left, rectangle.Bottom)
        };
    }
}

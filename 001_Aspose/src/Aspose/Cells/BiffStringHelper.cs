/*
 * Reads and writes strings in the BIFF binary layout, where a string is an optional 16-bit
 * character count, then a one-byte flag (0 for one byte per character, 1 for UTF-16LE), then the
 * character bytes. The readers take a byte array and a start position and turn compressed bytes
 * into a .NET string by widening each byte into a UTF-16 unit with a zero high byte. They then
 * move the position past the header and the data. Some readers clip to the array or record end,
 * and others return null and jump to the array end. The writers call GetStringData, which picks
 * the one-byte form when every UTF-16 high byte is zero, and they set the flag by comparing that
 * byte count with the character count. Small holder classes follow: a label value ordered by its
 * index through a comparer, and a plain record of four integers.
 */
using System;
using System.Text;

namespace Aspose.Cells
{
    /// <summary>
    /// BIFF String Helper class.
    /// </summary>
    internal class BiffStringHelper
    {
        /// <summary>
        /// Returns the length of String bytes.
        /// </summary>
        /// <param name="text">The string.</param>
        /// <returns>This String bytes.</returns>
        internal static int StringBytesLength(string text)
        {
            // A null string counts as zero bytes, with no flag byte.
            if (text == null)
            {
                return 0;
            }

            // The result is one flag byte plus one byte per character in the narrow form, or two
            // in the wide form; the 16-bit count is not included. For example, "ab" gives 3, and a
            // single character above U+00FF gives 3.
            if (IsASCII(text))
            {
                return text.Length + 1;
            }
            else
            {
                return (text.Length * 2) + 1;
            }
        }

        /// <summary>
        /// Returns true for null or empty input. Only the high byte of each UTF-16 unit is tested,
        /// so any character up to U+00FF, such as 'é', counts as narrow, not only 7-bit ASCII.
        /// </summary>
        internal static bool IsASCII(string text)
        {
            bool result = true;
            if (!String.IsNullOrEmpty(text))
            {
                result = true;
                byte[] textData = Encoding.Unicode.GetBytes(text);
                for (int i = 0; i < textData.Length / 2; i++)
                {
                    // Encoding.Unicode is little-endian, so the odd index of each pair holds the
                    // high byte.
                    if (textData[2 * i + 1] != 0)
                    {
                        result = false;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The caller supplies the length in characters, and the flag byte at pos picks the width.
        /// pos moves past the flag, then by length bytes, or by 2*length bytes for the wide form.
        /// </summary>
        internal static string ReadUnicodeStringNoCch(byte[] data, ref int pos, int length)
        {
            bool is8bit = data[pos] == 0;
            pos++;
            string result = GetBiff8StringWithoutHeader(data, pos, is8bit, length);
            pos += length;
            if (!is8bit)
            {
                pos += length;
            }

            return result;
        }

        /// <summary>
        /// Nothing is checked against the array bounds, and length is in characters. The compressed
        /// branch builds a UTF-16LE buffer whose high bytes stay zero.
        /// </summary>
        internal static string GetBiff8StringWithoutHeader(byte[] data, int pos, bool compressed, int length)
        {
            string name = null;
            if (!compressed)
            {
                name = Encoding.Unicode.GetString(data, pos, length * 2);
            }
            else
            {
                byte[] b = new byte[2 * length];
                for (int i = 0; i < length; i++)
                {
                    b[2 * i] = data[pos + i];
                }

                name = Encoding.Unicode.GetString(b, 0, b.Length);
            }

            return name;
        }

        /// <summary>
        /// recordLength is treated as an end offset in data, and reads are clipped to it. If pos is
        /// past it, the result is an empty string. For example, a wide string with length 5 at pos
        /// 20 with recordLength 26 needs 10 bytes, is clipped to 6, and gives 3 characters.
        /// </summary>
        internal static string GetBiff8StringWithoutHeader(byte[] data, int pos, bool compressed, int length, int recordLength)
        {
            string name = null;
            if (!compressed)
            {
                length = length * 2;
                if (pos + length > recordLength)
                {
                    if (pos > recordLength)
                    {
                        return "";
                    }

                    length = recordLength - pos;
                }

                name = Encoding.Unicode.GetString(data, pos, length);
            }
            else
            {
                if (pos + length > recordLength)
                {
                    if (pos > recordLength)
                    {
                        return "";
                    }

                    length = recordLength - pos;
                }

                byte[] b = new byte[2 * length];
                for (int i = 0; i < length; i++)
                {
                    b[2 * i] = data[pos + i];
                }

                name = Encoding.Unicode.GetString(b, 0, b.Length);
            }

            return name;
        }

        /// <summary>
        /// The header is a 16-bit count at pos, the flag at pos+2 and the characters from pos+3.
        /// Instead of failing, the count is cut back to what fits in the array.
        /// </summary>
        internal static string GetBiff8String(byte[] data, int pos)
        {
            int cch = BitConverter.ToUInt16(data, pos);

            string name = null;
            // Only a flag of 1 means wide, and any other value is read as compressed.
            if (data[pos + 2] == 1)
            {
                if (pos + 3 + (cch * 2) > data.Length)
                {
                    // For example, with data.Length 20, pos 0 and cch 10, 23 is greater than 20,
                    // so cch becomes (20-3)/2 = 8, and integer division drops the odd byte.
                    cch = (data.Length - pos - 3) / 2;
                }

                name = Encoding.Unicode.GetString(data, pos + 3, cch * 2);
                pos += 3 + (cch * 2);
            }
            else
            {
                if (pos + 3 + cch > data.Length)
                {
                    cch = data.Length - pos - 3;
                }

                byte[] b = new byte[2 * cch];
                for (int i = 0; i < cch; i++)
                {
                    b[2 * i] = data[pos + 3 + i];
                }

                name = Encoding.Unicode.GetString(b, 0, b.Length);
                pos += 3 + cch;
            }

            return name;
        }

        /// <summary>
        /// A zero count returns null and still skips the 3 header bytes. If the string would run
        /// past the array, pos is set to data.Length and null is returned, which ends any loop that
        /// reads until the array end.
        /// </summary>
        internal static string GetBiffString(byte[] data, ref int pos)
        {
            ushort cch = BitConverter.ToUInt16(data, pos);
            if (cch == 0 || pos + 3 > data.Length)
            {
                pos += 3;
                return null;
            }

            string name = null;
            if (data[pos + 2] == 1)
            {
                if (pos + 3 + (cch * 2) > data.Length)
                {
                    pos = data.Length;
                    return null;
                }

                name = Encoding.Unicode.GetString(data, pos + 3, cch * 2);
                pos += 3 + (cch * 2);
            }
            else
            {
                if (pos + 3 + cch > data.Length)
                {
                    pos = data.Length;
                    return null;
                }

                byte[] b = new byte[2 * cch];
                for (int i = 0; i < cch; i++)
                {
                    b[2 * i] = data[pos + 3 + i];
                }

                name = Encoding.Unicode.GetString(b, 0, b.Length);
                pos += 3 + cch;
            }

            return name;
        }

        /// <summary>
        /// Works like ReadUnicodeStringNoCch, but the position goes in and out through p[0] and the
        /// read uses the clipping overload. The advance uses the requested length, not the clipped
        /// one.
        /// </summary>
        internal static string ReadBiffStringWithoutSize(byte[] data, int[] p, int length, int recordLength)
        {
            int pos = p[0];
            bool compressed = data[pos] == 0;
            pos++;
            string name = GetBiff8StringWithoutHeader(data, pos, compressed, length, recordLength);
            pos += length;
            if (!compressed)
            {
                pos += length;
            }

            p[0] = pos;

            return name;
        }

        /// <summary>
        /// Same rules as GetBiffString, with the position passed in and out through the one-element
        /// array p.
        /// </summary>
        internal static string ReadBiffString(byte[] data, int[] p)
        {
            int pos = (int)p[0];
            ushort cch = BitConverter.ToUInt16(data, pos);
            if (cch == 0 || pos + 3 > data.Length)
            {
                pos += 3;
                p[0] = pos;
                return null;
            }

            string name = null;
            if (data[pos + 2] == 1)
            {
                if (pos + 3 + (cch * 2) > data.Length)
                {
                    p[0] = data.Length;
                    return null;
                }

                name = Encoding.Unicode.GetString(data, pos + 3, cch * 2);
                pos += 3 + (cch * 2);
            }
            else
            {
                if (pos + 3 + cch > data.Length)
                {
                    p[0] = data.Length;
                    return null;
                }

                byte[] b = new byte[2 * cch];
                for (int i = 0; i < cch; i++)
                {
                    b[2 * i] = data[pos + 3 + i];
                }

                name = Encoding.Unicode.GetString(b, 0, b.Length);
                pos += 3 + cch;
            }

            p[0] = pos;

            return name;
        }

        /// <summary>
        /// Gets string data from string
        /// </summary>
        /// <param name="text">The string to convert.</param>
        /// <returns>the bytes of this string if this string contains ascii char.</returns>
        internal static byte[] GetStringData(string text)
        {
            // Null or empty text gives null, which WriteStringWithoutSize turns into a lone zero
            // flag byte.
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            // If any character has a nonzero high byte, the full UTF-16LE bytes are returned.
            // Otherwise only the low bytes are kept; for example, "Ab" gives 41 00 62 00, which
            // becomes {41, 62}. Callers tell the two forms apart by comparing the byte count with
            // the character count.
            byte[] textData = Encoding.Unicode.GetBytes(text);
            for (int i = 0; i < textData.Length / 2; i++)
            {
                if (textData[2 * i + 1] != 0)
                {
                    return textData;
                }
            }

            byte[] data = new byte[textData.Length / 2];
            for (int i = 0; i < textData.Length / 2; i++)
            {
                data[i] = textData[2 * i];
            }

            return data;
        }

        /// <summary>
        /// Gets string data from characters
        /// </summary>
        /// <param name="cs">The characters to convert.</param>
        /// <param name="offset">The index of the first character.</param>
        /// <param name="count">The number of characters.</param>
        /// <returns>the bytes of these characters if they contain ascii char.</returns>
        internal static byte[] GetStringData(char[] cs, int offset, int count)
        {
            // Same narrow-or-wide choice as the string overload, applied to count characters from
            // offset. A count below 1 gives null.
            if (count < 1)
            {
                return null;
            }

            byte[] textData = Encoding.Unicode.GetBytes(cs, offset, count);
            for (int i = 0; i < textData.Length / 2; i++)
            {
                if (textData[2 * i + 1] != 0)
                {
                    return textData;
                }
            }

            byte[] data = new byte[textData.Length / 2];
            for (int i = 0; i < textData.Length / 2; i++)
            {
                data[i] = textData[2 * i];
            }

            return data;
        }

        /// <summary>
        /// Widens each of length bytes into a zero-high-byte UTF-16 unit. No flag or count is read.
        /// </summary>
        internal static string GetASCIIString(byte[] data, int startIndex, int length)
        {
            byte[] newData = new byte[length * 2];
            for (int i = 0; i < length; i++)
                newData[i * 2] = data[startIndex + i];
            return Encoding.Unicode.GetString(newData);
        }

        /// <summary>
        /// Writes the 16-bit character count, the flag and the data, and returns the number of
        /// bytes written; offset is not passed back. For example, "abc" writes 03 00 00 61 62 63
        /// and returns 6. Empty or null input writes three zero bytes.
        /// </summary>
        internal static int WriteString(byte[] buffer, int offset, string strValue)
        {
            if (string.IsNullOrEmpty(strValue))
            {
                buffer[offset] = 0;
                buffer[offset + 1] = 0;
                buffer[offset + 2] = 0;
                return 3;
            }

            byte[] data = GetStringData(strValue);
            Array.Copy(BitConverter.GetBytes((short)strValue.Length), 0, buffer, offset, 2);
            offset += 2;
            // Empty strings have already returned, so equal lengths can only mean the one-byte
            // form.
            bool is8bit = data.Length == strValue.Length;
            buffer[offset++] = (is8bit ? (byte)0 : (byte)1);
            Array.Copy(data, 0, buffer, offset, data.Length);
            return 3 + data.Length;
        }

        /// <summary>
        /// byteString is expected to come from the same conversion as GetStringData. An empty
        /// strValue returns 3 but writes nothing, leaving those three bytes as they were.
        /// </summary>
        internal static int WriteString(byte[] buffer, int offset, byte[] byteString, string strValue)
        {
            if (strValue.Length == 0)
            {
                return 3;
            }

            Array.Copy(BitConverter.GetBytes((short)strValue.Length), 0, buffer, offset, 2);
            offset += 2;
            bool is8bit = byteString.Length == strValue.Length;
            buffer[offset++] = (is8bit ? (byte)0 : (byte)1);
            Array.Copy(byteString, 0, buffer, offset, byteString.Length);
            return 3 + byteString.Length;
        }

        /// <summary>
        /// Writes only the flag and the data, with no count. Null or empty input writes a single 0
        /// byte and returns 1.
        /// </summary>
        internal static int WriteStringWithoutSize(byte[] buffer, int offset, string strValue)
        {
            byte[] data = GetStringData(strValue);
            if (data == null)
            {
                buffer[offset] = 0;
                return 1;
            }
            bool is8bit = data.Length == strValue.Length;
            buffer[offset++] = (is8bit ? (byte)0 : (byte)1);
            Array.Copy(data, 0, buffer, offset, data.Length);
            return 1 + data.Length;
        }

        /// <summary>
        /// A null string is marked by a count of 0xFFFF and takes 2 bytes. Otherwise the count is
        /// followed by the flag and data, so an empty string takes 3 bytes. offset is advanced for
        /// the caller.
        /// </summary>
        internal static int WriteStringWithSize(byte[] buffer, ref int offset, string strValue)
        {
            int result = 0;

            if (strValue == null)
            {
                buffer[offset++] = 0xff;
                buffer[offset++] = 0xff;
                result = 2;
            }
            else
            {
                Array.Copy(BitConverter.GetBytes((short)strValue.Length), 0, buffer, offset, 2);
                offset = offset + 2;
                int add = WriteStringWithoutSize(buffer, offset, strValue);
                offset = offset + add;
                result = 2 + add;
            }

            return (int)result;
        }

        /// <summary>
        /// The stored length counts one extra terminating character, and the size field is 1 or 2
        /// bytes; any other size throws. The layout is size, flag, key byte, characters, then a
        /// zero terminator of 1 or 2 bytes. For example, "ab" with sizeBytes 1 writes 03 00 key 61
        /// 62 00 and returns 6.
        /// </summary>
        internal static int WriteURL(byte[] buffer, int offset, string strValue, int sizeBytes, byte key)
        {
            int pos = offset;
            int length = strValue.Length + 1;
            if (sizeBytes == 1)
            {
                buffer[pos] = (byte)length;
            }
            else if (sizeBytes == 2)
            {
                Array.Copy(BitConverter.GetBytes((short)length), 0, buffer, pos, 2);
            }
            else
            {
                throw new ArgumentException();
            }

            pos += sizeBytes;

            // An empty string gives null here, so an empty array is used and the string is written
            // in the narrow form.
            byte[] data = GetStringData(strValue) ?? new byte[0];
            bool is8bit = data.Length == strValue.Length;
            buffer[pos++] = (is8bit ? (byte)0 : (byte)1);

            buffer[pos++] = key;

            Array.Copy(data, 0, buffer, pos, data.Length);
            pos += data.Length;
            if (is8bit)
            {
                buffer[pos++] = 0;
            }
            else
            {
                Array.Copy(BitConverter.GetBytes((short)0), 0, buffer, pos, 2);
                pos += 2;
            }

            return pos - offset;
        }
    }

    /// <summary>
    /// Holds an index with a value of any type, plus flags that mark the value as a number or an
    /// error.
    /// </summary>
    internal class SiLabelValue
    {
        internal ushort XIndex;
        internal bool IsNumber;
        internal bool IsError;
        internal object LabelValue;

        internal SiLabelValue(ushort xIndex, bool isNumber, bool isError, object labelValue)
        {
            this.IsNumber = isNumber;
            this.LabelValue = labelValue;
            this.XIndex = xIndex;
            this.IsError = isError;
        }
    }

    /// <summary>
    /// Orders by XIndex ascending. Both arguments are cast to SiLabelValue, so other types cannot
    /// be compared.
    /// </summary>
    internal class SiLabelValueComparer : System.Collections.IComparer
    {
        int System.Collections.IComparer.Compare(object x, object y)
        {
            return ((SiLabelValue)x).XIndex.CompareTo(((SiLabelValue)y).XIndex);
        }
    }

    /// <summary>
    /// A plain holder of four integer fields with no behavior.
    /// </summary>
    internal class TextPosition
    {
        internal int X;
        internal int Y;
        internal int DX;
        internal int DY;
    }
}

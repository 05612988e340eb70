/*
 * Writes text-form serialized output to a caller-supplied stream, one byte per character. Keyed
 * helpers write a key, then a value, array, rectangle, quad, date or hex string, using separator
 * and bracket strings taken from StringTable. WriteKeyValue, WriteKeyHexValue and WriteKeyText
 * write nothing, not even the key, when the value has no content. WriteKeyDate does the same for
 * DateTime.MinValue. After SetEncryptor supplies a ByteEncoder, WriteKeyText and WriteHexString
 * encode their bytes and write them as hex between delimiters instead of in literal form. The
 * stream is closed only through Close.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;

sealed class NumberFormatter
{
    /// <summary>
    /// Target of every write. The constructor rejects null, so this is never null.
    /// </summary>
    private readonly Stream stream;

    /// <summary>
    /// Optional encoder. It stays null until SetEncryptor is called, and while it is null, text and
    /// hex strings are written literally.
    /// </summary>
    private ByteEncoder encryptor;

    public NumberFormatter(Stream output)
    {
        if (output == null)
        {
            throw new ArgumentNullException(StringTable.GetString2(-231344900));
        }
        this.stream = output;
        this.encryptor = null;
    }

    public Stream GetStream()
    {
        return this.stream;
    }

    public void Close()
    {
        this.stream.Close();
    }

    public void WriteByte(byte value)
    {
        this.stream.WriteByte(value);
    }

    public void Write(string text)
    {
        // Each char is cast to a byte, so only its low 8 bits survive. 'A' (0x41) gives 0x41, but
        // U+0141 also gives 0x41. Wider characters must go through WriteHexString.
        for (int i = 0; i < text.Length; i++)
        {
            this.stream.WriteByte((byte)text[i]);
        }
    }

    public void WriteFormat(string format, string arg0)
    {
        this.Write(string.Format(format, arg0));
    }

    public void WriteFormat(string format, string arg0, string arg1)
    {
        this.Write(string.Format(format, arg0, arg1));
    }

    public void WriteFormat(string format, string arg0, string arg1, string arg2)
    {
        this.Write(string.Format(format, new object[] { arg0, arg1, arg2 }));
    }

    public void WriteBytes(byte[] buffer, int offset, int count)
    {
        this.stream.Write(buffer, offset, count);
    }

    public void WriteLine(string text)
    {
        this.Write(text);
        this.WriteNewLine();
    }

    public void WriteNewLine()
    {
        this.Write(StringTable.GetString2(-231421870));
    }

    public void WriteFloat(float value)
    {
        this.Write(FormatFloat(value));
    }

    public void WriteDelimiter()
    {
        this.Write(StringTable.GetString2(-231431176));
    }

    /// <summary>
    /// Unlike WriteLine, this ends the text with the delimiter string rather than the newline
    /// string.
    /// </summary>
    public void WriteLineText(string text)
    {
        this.Write(text);
        this.WriteDelimiter();
    }

    public void WriteLineFormat(string format, string arg0)
    {
        this.WriteLineText(string.Format(format, arg0));
    }

    public void WriteLineFormat(string format, string arg0, string arg1)
    {
        this.WriteLineText(string.Format(format, arg0, arg1));
    }

    public void WriteBeginDictionary()
    {
        this.Write(StringTable.GetString2(-231345136));
    }

    public void WriteEndDictionary()
    {
        this.Write(StringTable.GetString2(-231355638));
    }

    public void WriteKeyValue(string key, string value)
    {
        // An empty value suppresses the key as well. When a value is present, the newline string
        // separates key and value.
        if (!DataConversionHelper.HasContent(value))
        {
            return;
        }
        this.Write(key);
        this.WriteNewLine();
        this.Write(value);
    }

    public void WriteKeyBool(string key, bool value)
    {
        // Both boolean strings still pass through WriteKeyValue's content check.
        this.WriteKeyValue(key, BoolToString(value));
    }

    private static string BoolToString(bool value)
    {
        if (!value)
        {
            return StringTable.GetString2(-231345144);
        }
        return StringTable.GetString2(-231429954);
    }

    public void WriteKeyBoolArray(string key, bool[] values)
    {
        this.Write(key);
        this.WriteNewLine();
        this.WriteBoolArray(values);
    }

    public void WriteKeyFloatArray(string key, float[] values)
    {
        this.Write(key);
        this.WriteNewLine();
        this.WriteFloatArray(values);
    }

    public void WriteKeyIntArray(string key, int[] values)
    {
        this.Write(key);
        this.WriteNewLine();
        this.WriteIntArray(values);
    }

    /// <summary>
    /// No separator is written between the key and the hex string, unlike WriteKeyValue.
    /// </summary>
    public void WriteKeyHexValue(string key, string value)
    {
        if (!DataConversionHelper.HasContent(value))
        {
            return;
        }
        this.Write(key);
        this.WriteHexString(value);
    }

    public void WriteKeyText(string key, string value, bool escape)
    {
        if (!DataConversionHelper.HasContent(value))
        {
            return;
        }
        this.Write(key);
        // In the encrypted path the escape flag is ignored. The value is converted to ASCII, where
        // non-ASCII chars become '?' under the default fallback and each char takes exactly one
        // byte, so a buffer of value.Length bytes fits. It is then encoded and written as hex.
        if (this.encryptor != null)
        {
            byte[] inBuf = new byte[value.Length];
            Encoding.ASCII.GetBytes(value, 0, value.Length, inBuf, 0);
            byte[] encoded = this.encryptor.Encode(inBuf);
            this.Write(StringTable.GetString2(-231431348));
            this.Write(DataConversionHelper.BytesToHexString(encoded));
            this.Write(StringTable.GetString2(-231431333));
            return;
        }
        this.Write(StringTable.GetString2(-231417474));
        // In the literal path, escape decides whether carriage returns, parentheses and
        // backslashes are rewritten by WriteEscapedByte.
        if (escape)
        {
            this.WriteEscapedString(value);
        }
        else
        {
            this.Write(value);
        }
        this.Write(StringTable.GetString2(-231417482));
    }

    public void WriteHexString(string text)
    {
        if (this.encryptor != null)
        {
            // The buffer holds two marker bytes plus two bytes per char. For example, "AB" needs 6
            // bytes: FE FF 00 41 00 42.
            int num = text.Length * 2 + 2;
            byte[] array = new byte[num];
            array[0] = 254;
            array[1] = byte.MaxValue;
            Encoding.BigEndianUnicode.GetBytes(text, 0, text.Length, array, 2);
            byte[] encoded = this.encryptor.Encode(array);
            this.Write(StringTable.GetString2(-231431348));
            this.Write(DataConversionHelper.BytesToHexString(encoded));
            this.Write(StringTable.GetString2(-231431333));
            return;
        }
        this.Write(StringTable.GetString2(-231417474));
        // The marker bytes are written raw and unescaped, while each char below is split into two
        // escaped bytes.
        this.WriteByte((byte)254);
        this.WriteByte(byte.MaxValue);
        for (int i = 0; i < text.Length; i++)
        {
            int charData = (int)text[i];
            this.WriteInt16(charData);
        }
        this.Write(StringTable.GetString2(-231417482));
    }

    public void WriteKeyRectangle(string key, RectangleF rectangle)
    {
        this.Write(key);
        this.WriteNewLine();
        this.Write(StringTable.GetString2(-231431801));
        this.WriteFloat(rectangle.Left);
        this.WriteNewLine();
        this.WriteFloat(rectangle.Top);
        this.WriteNewLine();
        this.WriteFloat(rectangle.Right);
        this.WriteNewLine();
        this.WriteFloat(rectangle.Bottom);
        this.Write(StringTable.GetString2(-231431791));
    }

    public void WriteKeyDate(string key, DateTime date)
    {
        // MinValue is treated as "no date", so nothing is written.
        if (date == DateTime.MinValue)
        {
            return;
        }
        string a = string.Format(StringTable.GetString2(-231345124), ValueFormatter.FormatDateTimeCompact(date));
        this.WriteKeyText(key, a, true);
    }

    public void WriteKeyInt(string key, int value)
    {
        this.WriteKeyValue(key, ValueFormatter.FormatIntInvariant(value));
    }

    public void WriteKeyFloat(string key, float value)
    {
        this.WriteKeyValue(key, FormatFloat(value));
    }

    public void WriteKeyQuad(string key, TransformMatrix matrix)
    {
        this.Write(key);
        this.WriteNewLine();
        this.Write(StringTable.GetString2(-231431801));
        this.WriteQuad(matrix);
        this.Write(StringTable.GetString2(-231431791));
    }

    public void WriteEscapedString(string text)
    {
        for (int i = 0; i < text.Length; i++)
        {
            this.WriteEscapedByte((byte)text[i]);
        }
    }

    public void WriteInt16(int value)
    {
        // The high byte is written first. For example, 0x0128 becomes 0x01 then 0x28, and 0x28
        // (40) is escaped to 92, 40.
        this.WriteEscapedByte((byte)(value >> 8));
        this.WriteEscapedByte((byte)value);
    }

    public void WriteEscapedByte(byte value)
    {
        byte b = value;
        // Carriage return (13) is replaced by a StringTable string rather than written raw.
        if (b == 13)
        {
            this.Write(StringTable.GetString2(-231344919));
            return;
        }
        // (uint)(b - 40) <= 1 holds only for 40 and 41 ('(' and ')'). For example, b = 39 wraps to
        // uint.MaxValue and b = 42 gives 2. These two values and 92 ('\\') get a 92 prefix.
        if ((uint)(b - 40) <= 1 || b == 92)
        {
            this.WriteByte((byte)92);
            this.WriteByte(value);
            return;
        }
        this.WriteByte(value);
    }

    /// <summary>
    /// The three array writers share one shape: an opening string, elements separated by the
    /// newline string but not after the last one, then a closing string. {1,2,3} gives open 1 nl 2
    /// nl 3 close, and an empty array gives only open and close.
    /// </summary>
    public void WriteBoolArray(bool[] values)
    {
        this.Write(StringTable.GetString2(-231431801));
        for (int i = 0; i < values.Length; i++)
        {
            this.Write(BoolToString(values[i]));
            if (i < values.Length - 1)
            {
                this.WriteNewLine();
            }
        }
        this.Write(StringTable.GetString2(-231431791));
    }

    public void WriteFloatArray(float[] values)
    {
        this.Write(StringTable.GetString2(-231431801));
        for (int i = 0; i < values.Length; i++)
        {
            this.WriteFloat(values[i]);
            if (i < values.Length - 1)
            {
                this.WriteNewLine();
            }
        }
        this.Write(StringTable.GetString2(-231431791));
    }

    public void WriteIntArray(int[] values)
    {
        this.Write(StringTable.GetString2(-231431801));
        for (int i = 0; i < values.Length; i++)
        {
            this.Write(ValueFormatter.FormatIntInvariant(values[i]));
            if (i < values.Length - 1)
            {
                this.WriteNewLine();
            }
        }
        this.Write(StringTable.GetString2(-231431791));
    }

    public void WriteQuad(TransformMatrix matrix)
    {
        // Writes six floats, ymn through yms in that order, separated by newlines and without
        // brackets. WriteKeyQuad adds the brackets.
        this.WriteFloat(matrix.ymn());
        this.WriteNewLine();
        this.WriteFloat(matrix.ymo());
        this.WriteNewLine();
        this.WriteFloat(matrix.ymp());
        this.WriteNewLine();
        this.WriteFloat(matrix.ymq());
        this.WriteNewLine();
        this.WriteFloat(matrix.ymr());
        this.WriteNewLine();
        this.WriteFloat(matrix.yms());
    }

    /// <summary>
    /// Affects only later WriteKeyText and WriteHexString calls. Passing null returns them to
    /// literal output.
    /// </summary>
    internal void SetEncryptor(ByteEncoder value)
    {
        this.encryptor = value;
    }

    internal static string FormatColor(ArgbColor color)
    {
        // Each channel is scaled to the 0..1 range before formatting, so 255 gives 1 and 51 gives
        // 0.2.
        return string.Format(StringTable.GetString2(-231344905), new object[] { FormatFloat((float)color.Red2() / 255f), FormatFloat((float)color.Green2() / 255f), FormatFloat((float)color.Blue2() / 255f) });
    }

    internal static string FormatFloat(float value)
    {
        return ValueFormatter.FormatFloat(value);
    }

    internal static int ComputeSegmentCount(float first, float second)
    {
        // The larger magnitude is divided by a fixed divisor, truncated, and increased by one. For
        // (3e6, -1e6), 3e6 / 2359224 ≈ 1.27 truncates to 1, giving 2. For (0, 0) the result is 1.
        return (int)(Math.Max(Math.Abs(first), Math.Abs(second)) / 2.359224E+06) + 1;
    }
}

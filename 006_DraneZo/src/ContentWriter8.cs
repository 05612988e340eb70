/// <summary>
/// Writes serialized output to one wrapped stream, narrowing every character of a string to a
/// single byte. Callers write a name, then a value, array, rectangle, matrix or string, using fixed
/// separators and delimiter strings from StringDecoder2. Strings go out either as escaped literals
/// or, once SetEncryptor has supplied an encoder, as hex text of the encoded bytes. SetEncryptor
/// must therefore run before any string that should come out encoded, and CloseStream closes the
/// stream itself.
/// </summary>
internal class ContentWriter8
{
    private readonly System.IO.Stream stream;
    /// <summary>
    /// Null until SetEncryptor is called; while it is null, strings are written in literal form.
    /// </summary>
    private StreamEncoder encryptor;

    public ContentWriter8(System.IO.Stream A_0)
    {
        // A null stream is rejected at construction, so every later write can use the field
        // without a check.
        if (A_0 == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580250643));
        }
        stream = A_0;
        encryptor = null;
    }
    internal System.IO.Stream GetOutputStream()
    {
        return stream;
    }
    public void CloseStream()
    {
        stream.Close();
    }
    public void WriteRawByte(byte A_0)
    {
        stream.WriteByte(A_0);
    }
    public void WriteRaw(string A_0)
    {
        // Each char keeps only its low 8 bits, so U+00E9 is written as 0xE9 and U+0141 as 0x41;
        // this is meant for text that fits in one byte per char.
        for (int i = 0; i < A_0.Length; i++)
        {
            stream.WriteByte((byte)A_0[i]);
        }
    }
    /// <summary>
    /// The first argument is the format string and the rest fill its placeholders in order before
    /// the result is written byte by byte.
    /// </summary>
    public void WriteRaw(string A_0, string A_1)
    {
        WriteRaw(string.Format(A_0, A_1));
    }
    public void WriteRaw(string A_0, string A_1, string A_2)
    {
        WriteRaw(string.Format(A_0, A_1, A_2));
    }
    public void WriteRaw(string A_0, string A_1, string A_2, string A_3)
    {
        WriteRaw(string.Format(A_0, A_1, A_2, A_3));
    }
    public void WriteRaw(string A_0, string A_1, string A_2, string A_3, string A_4)
    {
        WriteRaw(string.Format(A_0, A_1, A_2, A_3, A_4));
    }
    public void WriteRaw(string A_0, string A_1, string A_2, string A_3, string A_4, string A_5, string A_6)
    {
        WriteRaw(string.Format(A_0, A_1, A_2, A_3, A_4, A_5, A_6));
    }
    public void WriteBytes(byte[] A_0, int A_1, int A_2)
    {
        stream.Write(A_0, A_1, A_2);
    }
    public void WriteLine(string A_0)
    {
        WriteRaw(A_0);
        WriteNewLine();
    }
    public void WriteNewLine()
    {
        WriteRaw(StringDecoder2.GetString(1580706615));
    }
    public void WriteRaw(float A_0)
    {
        WriteRaw(FormatNumber(A_0));
    }
    public void WriteEndEntry()
    {
        WriteRaw(StringDecoder2.GetString(1580694430));
    }
    public void WriteNamedEntry(string A_0)
    {
        WriteRaw(A_0);
        WriteEndEntry();
    }
    public void WriteNamedEntry(string A_0, string A_1)
    {
        WriteNamedEntry(string.Format(A_0, A_1));
    }
    public void WriteNamedEntry(string A_0, string A_1, string A_2)
    {
        WriteNamedEntry(string.Format(A_0, A_1, A_2));
    }
    public void WriteBeginEntry()
    {
        WriteRaw(StringDecoder2.GetString(1580250660));
    }
    public void WriteEndArray()
    {
        WriteRaw(StringDecoder2.GetString(1580290562));
    }
    public void WriteNameValue(string A_0, string A_1)
    {
        // When the value has no text, nothing is written, not even the name, so the entry is left
        // out entirely.
        if (!DataHelpers.HasText(A_1))
        {
            return;
        }
        WriteRaw(A_0);
        WriteNewLine();
        WriteRaw(A_1);
    }
    public void WriteNameValue(string A_0, bool A_1)
    {
        WriteNameValue(A_0, FormatBool(A_1));
    }
    /// <summary>
    /// Turns true and false into the two fixed strings used for every boolean this writer emits,
    /// including each element of bool arrays.
    /// </summary>
    private static string FormatBool(bool A_0)
    {
        if (A_0)
        {
            return StringDecoder2.GetString(1580669102);
        }
        return StringDecoder2.GetString(1580717535);
    }
    public void WriteNameArray(string A_0, bool[] A_1)
    {
        // Unlike WriteNameValue, the array overloads always write the name, and an empty array
        // still yields its delimiters.
        WriteRaw(A_0);
        WriteNewLine();
        WriteBoolArray(A_1);
    }
    public void WriteNameArray(string A_0, float[] A_1)
    {
        WriteRaw(A_0);
        WriteNewLine();
        WriteFloatArray(A_1);
    }
    public void WriteNameArray(string A_0, int[] A_1)
    {
        WriteRaw(A_0);
        WriteNewLine();
        WriteIntArray(A_1);
    }
    public void WriteNameString(string A_0, string A_1)
    {
        if (!DataHelpers.HasText(A_1))
        {
            return;
        }
        WriteRaw(A_0);
        WriteUnicodeString(A_1);
    }
    /// <summary>
    /// The third argument chooses escaped or raw literal output, but it has no effect once an
    /// encoder is set.
    /// </summary>
    public void WriteTextString(string A_0, string A_1, bool A_2)
    {
        if (!DataHelpers.HasText(A_1))
        {
            return;
        }
        WriteRaw(A_0);
        if (encryptor != null)
        {
            // One byte per char is enough because ASCII encoding yields exactly one byte per char,
            // with non-ASCII characters replaced.
            byte[] array = new byte[A_1.Length];
            System.Text.Encoding.ASCII.GetBytes(A_1, 0, A_1.Length, array, 0);
            byte[] array2 = encryptor.EncodeBytes(array);
            WriteRaw(StringDecoder2.GetString(1580706448));
            WriteRaw(DataHelpers.ToHexString(array2));
            WriteRaw(StringDecoder2.GetString(1580706472));
            return;
        }
        WriteRaw(StringDecoder2.GetString(1580704169));
        if (A_2)
        {
            WriteEscapedString(A_1);
        }
        else
        {
            WriteRaw(A_1);
        }
        WriteRaw(StringDecoder2.GetString(1580704161));
    }
    public void WriteUnicodeString(string A_0)
    {
        if (encryptor != null)
        {
            // Two bytes per UTF-16 code unit plus two for the leading 0xFE 0xFF byte order mark;
            // for "AB" that is 6 bytes: FE FF 00 41 00 42.
            byte[] array = new byte[A_0.Length * 2 + 2];
            array[0] = 254;
            array[1] = byte.MaxValue;
            System.Text.Encoding.BigEndianUnicode.GetBytes(A_0, 0, A_0.Length, array, 2);
            byte[] array2 = encryptor.EncodeBytes(array);
            WriteRaw(StringDecoder2.GetString(1580706448));
            WriteRaw(DataHelpers.ToHexString(array2));
            WriteRaw(StringDecoder2.GetString(1580706472));
            return;
        }
        // The unencrypted path writes the same byte order mark, then each code unit as two escaped
        // bytes, high byte first.
        WriteRaw(StringDecoder2.GetString(1580704169));
        WriteRawByte(254);
        WriteRawByte(byte.MaxValue);
        for (int i = 0; i < A_0.Length; i++)
        {
            int a_ = A_0[i];
            WriteUnicodeChar(a_);
        }
        WriteRaw(StringDecoder2.GetString(1580704161));
    }
    public void WriteNameRectangle(string A_0, System.Drawing.RectangleF A_1)
    {
        WriteRaw(A_0);
        WriteNewLine();
        WriteRaw(StringDecoder2.GetString(1580709942));
        WriteRaw(A_1.Left);
        WriteNewLine();
        WriteRaw(A_1.Top);
        WriteNewLine();
        WriteRaw(A_1.Right);
        WriteNewLine();
        WriteRaw(A_1.Bottom);
        WriteRaw(StringDecoder2.GetString(1580709332));
    }
    public void WriteNameDate(string A_0, System.DateTime A_1)
    {
        // DateTime.MinValue stands for no date, so no entry is written.
        if (A_1 == System.DateTime.MinValue)
        {
            return;
        }
        string text = string.Format(StringDecoder2.GetString(1580250687), ValueConverter6.FormatInvariantDateThree(A_1));
        // The formatted date goes through the text path with escaping turned on.
        WriteTextString(A_0, text, true);
    }
    public void WriteNameInteger(string A_0, int A_1)
    {
        WriteNameValue(A_0, ValueConverter6.ToInvariantText(A_1));
    }
    public void WriteNameFloat(string A_0, float A_1)
    {
        WriteNameValue(A_0, FormatNumber(A_1));
    }
    public void WriteNameMatrix(string A_0, IPathBuilder4 A_1)
    {
        WriteRaw(A_0);
        WriteNewLine();
        WriteRaw(StringDecoder2.GetString(1580709942));
        WriteMatrix(A_1);
        WriteRaw(StringDecoder2.GetString(1580709332));
    }
    public void WriteEscapedString(string A_0)
    {
        for (int i = 0; i < A_0.Length; i++)
        {
            WriteEscapedByte((byte)A_0[i]);
        }
    }
    public void WriteUnicodeChar(int A_0)
    {
        // High byte first, matching the big-endian byte order mark: 0x0141 becomes 0x01 then 0x41.
        WriteEscapedByte((byte)(A_0 >> 8));
        WriteEscapedByte((byte)A_0);
    }
    public void WriteEscapedByte(byte A_0)
    {
        // Byte 13 is replaced by a fixed string. Bytes 40, 41 and 92 get a backslash in front of
        // them, and every other byte is written unchanged.
        if (A_0 != 13)
        {
            // The unsigned subtraction matches only 40 and 41: 39 - 40 becomes 4294967295 as a
            // uint, which fails the <= 1 test.
            if ((uint)(A_0 - 40) <= 1u || A_0 == 92)
            {
                WriteRawByte(92);
            }
            WriteRawByte(A_0);
        }
        else
        {
            WriteRaw(StringDecoder2.GetString(1580250675));
        }
    }
    public void WriteBoolArray(bool[] A_0)
    {
        WriteRaw(StringDecoder2.GetString(1580709942));
        // Separators go only between elements, so a one-element array writes no newline and an
        // empty one writes just the delimiters.
        for (int i = 0; i < A_0.Length; i++)
        {
            WriteRaw(FormatBool(A_0[i]));
            if (i < A_0.Length - 1)
            {
                WriteNewLine();
            }
        }
        WriteRaw(StringDecoder2.GetString(1580709332));
    }
    public void WriteFloatArray(float[] A_0)
    {
        WriteRaw(StringDecoder2.GetString(1580709942));
        for (int i = 0; i < A_0.Length; i++)
        {
            WriteRaw(A_0[i]);
            if (i < A_0.Length - 1)
            {
                WriteNewLine();
            }
        }
        WriteRaw(StringDecoder2.GetString(1580709332));
    }
    public void WriteIntArray(int[] A_0)
    {
        WriteRaw(StringDecoder2.GetString(1580709942));
        for (int i = 0; i < A_0.Length; i++)
        {
            WriteRaw(ValueConverter6.ToInvariantText(A_0[i]));
            if (i < A_0.Length - 1)
            {
                WriteNewLine();
            }
        }
        WriteRaw(StringDecoder2.GetString(1580709332));
    }
    /// <summary>
    /// Writes six values separated by newlines with no delimiters around them; WriteNameMatrix
    /// supplies those.
    /// </summary>
    public void WriteMatrix(IPathBuilder4 A_0)
    {
        WriteRaw(A_0.__nd0eee9346fea667d016dede8());
        WriteNewLine();
        WriteRaw(A_0.GetY());
        WriteNewLine();
        WriteRaw(A_0.GetWidth());
        WriteNewLine();
        WriteRaw(A_0.GetHeight());
        WriteNewLine();
        WriteRaw(A_0.GetRadius());
        WriteNewLine();
        WriteRaw(A_0.GetAngle());
    }
    internal void SetEncryptor(StreamEncoder A_0)
    {
        encryptor = A_0;
    }
    internal static string FormatColor(System.Drawing.Color A_0)
    {
        // Each channel is scaled to the range 0..1 before formatting, for example R=255 gives 1
        // and R=51 gives 0.2.
        return string.Format(StringDecoder2.GetString(1580722333), FormatNumber((float)A_0.R / 255f), FormatNumber((float)A_0.G / 255f), FormatNumber((float)A_0.B / 255f));
    }
    internal static string FormatNumber(float A_0)
    {
        return ValueConverter6.FormatFloatOne(A_0);
    }
    internal static int ComputeScale(float A_0, float A_1)
    {
        // Divides the larger absolute value by 32767, truncates and adds one: 0 gives 1, 32767
        // gives 2, 40000 gives 2 and 70000 gives 3.
        return (int)(System.Math.Max(System.Math.Abs(A_0), System.Math.Abs(A_1)) / 32767f) + 1;
    }
}

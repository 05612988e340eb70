/*
 * Writes text-based output to a caller-supplied stream, turning each character into one byte.
 * Helpers write a name followed by a value, and also arrays, rectangles, matrices, dates and
 * escaped strings. Every helper ends in WriteRaw or WriteRawByte, so all output goes straight to
 * the one stream in call order. The encryptor field stays null until SetEncryptor is called. After
 * that, strings written by WriteNamedStringValue and WriteUnicodeString pass through the
 * transformer and are written as hex between two decoded delimiters. Static helpers format floats
 * and colors and compute a scale factor.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;

class PdfWriter2
{
    readonly System.IO.Stream stream;
    /// <summary>
    /// While this is null, string values are written as literals; it is set only through
    /// SetEncryptor.
    /// </summary>
    StreamTransformer encryptor;
    public PdfWriter2(System.IO.Stream stream)
    {
        // A null stream is rejected with ArgumentNullException. The stream is kept for the
        // writer's whole life, and output starts untransformed.
        if (stream == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580885112));
        }
        
        this.stream = stream;
        encryptor = null;
    }

    public System.IO.Stream GetStream()
    {
        return stream;
    }

    /// <summary>
    /// Closes the caller-supplied stream itself, not only this writer.
    /// </summary>
    public void Close()
    {
        stream.Close();
    }

    public void WriteRawByte(byte value)
    {
        stream.WriteByte(value);
    }

    /// <summary>
    /// Each char is cast to byte, which keeps only its low 8 bits: 'A' (65) stays 65, and U+0141
    /// (321) also becomes 65.
    /// </summary>
    public void WriteRaw(string text)
    {
        for (int i = 0; i < text.Length; i++)
        {
            stream.WriteByte((byte)text[i]);
        }
    }

    public void WriteFormatted(string format, string arg0)
    {
        WriteRaw(string.Format(format, arg0));
    }

    public void WriteFormatted(string format, string arg0, string arg1)
    {
        WriteRaw(string.Format(format, arg0, arg1));
    }

    public void WriteFormatted(string format, string arg0, string arg1, string arg2)
    {
        WriteRaw(string.Format(format, arg0, arg1, arg2));
    }

    public void WriteRawBytes(byte[] buffer, int offset, int length)
    {
        stream.Write(buffer, offset, length);
    }

    public void WriteLine(string text)
    {
        WriteRaw(text);
        WriteNewLine();
    }

    public void WriteNewLine()
    {
        WriteRaw(StringDecoder2.GetString(1580706615));
    }

    public void WriteRaw(float value)
    {
        WriteRaw(FloatToString(value));
    }

    public void WriteEndToken()
    {
        WriteRaw(StringDecoder2.GetString(1580694430));
    }

    public void WriteWithEndToken(string text)
    {
        WriteRaw(text);
        WriteEndToken();
    }

    public void WriteFormattedWithEndToken(string format, string arg0)
    {
        WriteWithEndToken(string.Format(format, arg0));
    }

    public void WriteFormattedWithEndToken(string format, string arg0, string arg1)
    {
        WriteWithEndToken(string.Format(format, arg0, arg1));
    }

    public void WriteDictionaryStart()
    {
        WriteRaw(StringDecoder2.GetString(1580250660));
    }

    public void WriteDictionaryEnd()
    {
        WriteRaw(StringDecoder2.GetString(1580290562));
    }

    /// <summary>
    /// When UtilityHelpers.HasLength rejects the value, neither the name nor the value is written.
    /// Otherwise the name, a newline and the value follow one another.
    /// </summary>
    public void WriteNamedString(string name, string value)
    {
        if (!UtilityHelpers.HasLength(value))
        {
            return;
        }

        WriteRaw(name);
        WriteNewLine();
        WriteRaw(value);
    }

    public void WriteNamedBool(string name, bool value)
    {
        WriteNamedString(name, BoolToString(value));
    }

    static string BoolToString(bool value)
    {
        if (value)
        {
            return StringDecoder2.GetString(1580669102);
        }
        
        return StringDecoder2.GetString(1580717535);
    }

    public void WriteNamedBoolArray(string name, bool[] values)
    {
        WriteRaw(name);
        WriteNewLine();
        WriteBoolArray(values);
    }

    public void WriteNamedFloatArray(string name, float[] values)
    {
        WriteRaw(name);
        WriteNewLine();
        WriteFloatArray(values);
    }

    public void WriteNamedIntArray(string name, int[] values)
    {
        WriteRaw(name);
        WriteNewLine();
        WriteIntArray(values);
    }

    /// <summary>
    /// Unlike WriteNamedString, this puts no newline between the name and the value.
    /// </summary>
    public void WriteNamedUnicodeString(string name, string value)
    {
        if (!UtilityHelpers.HasLength(value))
        {
            return;
        }

        WriteRaw(name);
        WriteUnicodeString(value);
    }

    /// <summary>
    /// With a transformer set, the value is encoded as ASCII at one byte per char, transformed, and
    /// written as hex between decoded delimiters; bUnicodeHex plays no part on that path. Without a
    /// transformer, the value is wrapped in a second pair of delimiters. It is escaped byte by byte
    /// when bUnicodeHex is true and written as is when false.
    /// </summary>
    public void WriteNamedStringValue(string key, string value, bool bUnicodeHex)
    {
        if (!UtilityHelpers.HasLength(value))
        {
            return;
        }

        WriteRaw(key);
        if (encryptor != null)
        {
            byte[] bytes = new byte[value.Length];
            Encoding.ASCII.GetBytes(value, 0, value.Length, bytes, 0);
            byte[] rc4Bytes = encryptor.Apply(bytes);
            WriteRaw(StringDecoder2.GetString(1580706448));
            WriteRaw(UtilityHelpers.BytesToHex(rc4Bytes));
            WriteRaw(StringDecoder2.GetString(1580706472));
            return;
        }

        WriteRaw(StringDecoder2.GetString(1580704169));
        if (bUnicodeHex)
        {
            WriteEscapedString(value);
        }
        else
        {
            WriteRaw(value);
        }

        WriteRaw(StringDecoder2.GetString(1580704161));
    }

    /// <summary>
    /// The output starts with the UTF-16 big-endian byte order mark FE FF. On the transformed path,
    /// the buffer holds 2 bytes per char plus 2 for the mark, so "Ab" takes 6 bytes. On the literal
    /// path, the mark is written raw and each char is written as two escaped bytes.
    /// </summary>
    public void WriteUnicodeString(string value)
    {
        if (encryptor != null)
        {
            byte[] bytes = new byte[value.Length*2+2];
            bytes[0] = 254;
            bytes[1] = 255;
            Encoding.BigEndianUnicode.GetBytes(value, 0, value.Length, bytes, 2);
            byte[] c = encryptor.Apply(bytes);
            WriteRaw(StringDecoder2.GetString(1580706448));
            WriteRaw(UtilityHelpers.BytesToHex(c));
            WriteRaw(StringDecoder2.GetString(1580706472));
            return;
        }

        WriteRaw(StringDecoder2.GetString(1580704169));
        WriteRawByte(254);
        WriteRawByte(255);
        for (int i = 0; i < value.Length; i++)
        {
            int b = (int)value[i];
            WriteUnicodeChar(b);
        }

        WriteRaw(StringDecoder2.GetString(1580704161));
    }

    public void WriteNamedRectangle(string name, RectangleF rect)
    {
        WriteRaw(name);
        WriteNewLine();
        WriteRaw(StringDecoder2.GetString(1580709942));
        WriteRaw(rect.Left);
        WriteNewLine();
        WriteRaw(rect.Top);
        WriteNewLine();
        WriteRaw(rect.Right);
        WriteNewLine();
        WriteRaw(rect.Bottom);
        WriteRaw(StringDecoder2.GetString(1580709332));
    }

    /// <summary>
    /// DateTime.MinValue stands for no date, and nothing is written for it. The formatted text goes
    /// through WriteNamedStringValue with escaping on, so it is transformed whenever a transformer
    /// is set.
    /// </summary>
    public void WriteNamedDate(string name, DateTime date)
    {
        if (date == DateTime.MinValue)
        {
            return;
        }

        string s = string.Format(StringDecoder2.GetString(1580250687), ValueConverter5.FormatCompactDate(date));
        WriteNamedStringValue(name, s, true);
    }

    public void WriteNamedInt(string name, int value)
    {
        WriteNamedString(name, ValueConverter5.FormatInteger(value));
    }

    public void WriteNamedFloat(string name, float value)
    {
        WriteNamedString(name, FloatToString(value));
    }

    public void WriteNamedMatrix(string name, TransformMatrix4 matrix)
    {
        WriteRaw(name);
        WriteNewLine();
        WriteRaw(StringDecoder2.GetString(1580709942));
        WriteMatrix(matrix);
        WriteRaw(StringDecoder2.GetString(1580709332));
    }

    public void WriteEscapedString(string s)
    {
        for (int i = 0; i < s.Length; i++)
        {
            WriteEscapedByte((byte)s[i]);
        }
    }

    /// <summary>
    /// Writes the high byte first, then the low byte, both escaped. For example, 0x0028 gives 0x00,
    /// then a backslash, then 0x28.
    /// </summary>
    public void WriteUnicodeChar(int b)
    {
        WriteEscapedByte((byte)(b >> 8));
        WriteEscapedByte((byte)b);
    }

    /// <summary>
    /// A carriage return is replaced by a decoded string, and the raw byte is not written. The
    /// bytes '(', ')' and '\\' get a backslash in front of them. All other bytes pass unchanged.
    /// </summary>
    public void WriteEscapedByte(byte b)
    {
        switch (b)
        {
            case (byte)'\r':
                WriteRaw(StringDecoder2.GetString(1580250675));
                return;
            case (byte)')':
            case (byte)'(':
            case (byte)'\\':
            {
                WriteRawByte((byte)'\\');
                break;
            }
        }

        WriteRawByte(b);
    }


    /// <summary>
    /// Elements are separated by newlines, with none after the last, and are enclosed between
    /// decoded opening and closing strings. An empty array writes only those two strings. The float
    /// and int versions below use the same layout.
    /// </summary>
    public void WriteBoolArray(bool[] values)
    {
        WriteRaw(StringDecoder2.GetString(1580709942));
        for (int i = 0; i < values.Length; i++)
        {
            WriteRaw(BoolToString(values[i]));
            if (i < values.Length - 1)
            {
                WriteNewLine();
            }
        }

        WriteRaw(StringDecoder2.GetString(1580709332));
    }

    public void WriteFloatArray(float[] values)
    {
        WriteRaw(StringDecoder2.GetString(1580709942));
        for (int i = 0; i < values.Length; i++)
        {
            WriteRaw(values[i]);
            if (i < values.Length - 1)
            {
                WriteNewLine();
            }
        }

        WriteRaw(StringDecoder2.GetString(1580709332));
    }

    public void WriteIntArray(int[] values)
    {
        WriteRaw(StringDecoder2.GetString(1580709942));
        for (int i = 0; i < values.Length; i++)
        {
            WriteRaw(ValueConverter5.FormatInteger(values[i]));
            if (i < values.Length - 1)
            {
                WriteNewLine();
            }
        }

        WriteRaw(StringDecoder2.GetString(1580709332));
    }

    /// <summary>
    /// Writes the six values returned by ffsw through fftb in that order, separated by newlines and
    /// without enclosing strings; WriteNamedMatrix adds those.
    /// </summary>
    public void WriteMatrix(TransformMatrix4 matrix)
    {
        WriteRaw(matrix.ffsw());
        WriteNewLine();
        WriteRaw(matrix.ffsx());
        WriteNewLine();
        WriteRaw(matrix.ffsy());
        WriteNewLine();
        WriteRaw(matrix.ffsz());
        WriteNewLine();
        WriteRaw(matrix.ffta());
        WriteNewLine();
        WriteRaw(matrix.fftb());
    }

    internal void SetEncryptor(StreamTransformer transformer)
    {
        encryptor = transformer;
    }

    /// <summary>
    /// Scales each 0-255 channel into the range 0-1 before formatting, so a red of 255 gives 1 and
    /// a red of 51 gives 0.2.
    /// </summary>
    internal static string ColorToString(ColorValue9 color)
    {
        return string.Format(StringDecoder2.GetString(1580722333), FloatToString(color.GetRed() / 255f), FloatToString(color.GetGreen() / 255f), FloatToString(color.GetBlue() / 255f));
    }

    internal static string FloatToString(float value)
    {
        return ValueConverter5.FormatFloatSafe(value);
    }

    /// <summary>
    /// Returns how many whole multiples of short.MaxValue the larger absolute coordinate reaches,
    /// plus one. For example, x = 40000 and y = -10 give 40000 / 32767 = 1.22, which truncates to
    /// 1, so the result is 2. Any magnitude below 32767 gives 1.
    /// </summary>
    internal static int GetScaleFactor(float x, float y)
    {
        return (int)(Math.Max(Math.Abs(x), Math.Abs(y)) / short.MaxValue) + 1;
    }
}

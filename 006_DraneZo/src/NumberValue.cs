/*
 * Represents a numeric PDF object as a double and does its parsing and writing through the nested
 * NumberSerializer. TryParse first tries a fast scan over a byte array; if that fails but the
 * first byte can start a number, it falls back to reading characters from an ITextReader into an
 * empty instance. On output, values that HasFraction reports as whole are written as decimal
 * digits built in a per-thread buffer, and all others go through a decoded format string. Implicit
 * conversions let the type stand in for int, long and double in both directions.
 */
using System;
using System.Globalization;
using System.IO;

internal sealed partial class NumberValue : ObjectBase, ICosObject, INumericValue, IPdfObject
{
    /// <summary>
    /// Single backing value; every integer view truncates it toward zero.
    /// </summary>
    private double value;

    internal NumberValue(double value)
    {
        this.value = value;
    }

    public double GetPrecise()
    {
        return value;
    }

    public void SetPrecise(double newValue)
    {
        value = newValue;
        // Only this setter marks the object modified; the constructor and Deserialize assign the
        // field directly.
        SetModified(true);
    }

    public override PdfTokenType GetStyle()
    {
        return PdfTokenType.Number;
    }

    protected override IPdfObject CreateEmpty()
    {
        return new NumberValue();
    }

    public override bool IsDefault()
    {
        return true;
    }

    public override INumericValue GetFilter()
    {
        // Returns itself, so the serializer reads the value back through INumericValue.
        return this;
    }

    protected override IPdfObject CreateFromDouble()
    {
        return PdfObjectFactory.CreateNumber(value);
    }

    public override string ToString()
    {
        return value.ToString(StringDecoder.Decode(-1297256663), CultureInfo.InvariantCulture);
    }

    bool ICosObject.CanParse(ITextReader reader)
    {
        return IsNumberStart(reader.PeekByte());
    }

    bool ICosObject.CanParse(byte[] data)
    {
        // Looks only at the first byte, so an empty array throws.
        return IsNumberStart(data[0]);
    }

    private bool IsNumberStart(byte value)
    {
        char c = (char)value;
        // Digits, '.', '-' and '+' count as a number start: '7' and '-' pass, 'e' does not.
        if (c < '0' || c > '9')
        {
            if (c != '.' && c != '-')
            {
                return c == '+';
            }
        }
        return true;
    }

    bool ICosObject.CanWrite(ContentWriter writer)
    {
        return true;
    }

    public override bool TryParse(byte[] data, ITextReader reader, out IPdfObject result)
    {
        result = null;
        int length = 0;
        double number;
        // On the fast path the byte array is scanned apart from the reader, so the reader is then
        // moved past the consumed bytes.
        if (NumberSerializer.Instance.TryParseDigits(data, out number, out length))
        {
            result = new NumberValue(number);
            reader.Seek(length, SeekOrigin.Current);
            return true;
        }
        // On the slow path the reader itself is parsed into a fresh instance.
        if (((ICosObject)this).CanParse(data))
        {
            result = CreateEmpty();
            ContentSerializer.GetInstance().Deserialize(reader, ref result);
            return true;
        }
        return false;
    }

    PdfTokenType ICosObject.Kind()
    {
        return PdfTokenType.Number;
    }

    public static implicit operator double(NumberValue number)
    {
        return number.value;
    }

    public static implicit operator int(NumberValue number)
    {
        return (int)number.value;
    }

    public static implicit operator long(NumberValue number)
    {
        return (long)number.value;
    }

    public static implicit operator NumberValue(int value)
    {
        return new NumberValue((double)value);
    }

    public static implicit operator NumberValue(double value)
    {
        return new NumberValue(value);
    }

    public static implicit operator NumberValue(long value)
    {
        return new NumberValue((double)value);
    }

    public int GetInt()
    {
        return (int)value;
    }

    public uint GetUInt()
    {
        // Truncates through long and then keeps the low 32 bits, so -1.0 gives 4294967295.
        return (uint)(long)value;
    }

    public double GetDouble()
    {
        return value;
    }

    public long GetLong()
    {
        return (long)value;
    }

    public float GetFloat()
    {
        return (float)value;
    }

    public override ISerializer2 GetMetadata()
    {
        return NumberSerializer.Instance;
    }

    private sealed class NumberSerializer : ISerializer2
    {
        [ThreadStatic]
        private static byte[] digitBuffer;

        public static NumberSerializer Instance = new NumberSerializer();

        public long Serialize(ContentWriter writer, IPdfObject value)
        {
            return Write(writer, value, true);
        }

        public long Write(ContentWriter writer, IPdfObject value, bool reportPosition)
        {
            long position = 0L;
            // Returns the writer position before the number, or 0 when reportPosition is false.
            if (reportPosition)
            {
                position = writer.GetPosition();
            }
            INumericValue numeric = value.GetFilter();
            double number = numeric.GetDouble();
            if (!AnnotationFactory.HasFraction(number))
            {
                long integer = numeric.GetLong();
                // Zero needs its own case because WriteDigits emits no digits for it.
                if (integer == 0L)
                {
                    writer.Write((byte)'0');
                }
                else
                {
                    int start = WriteDigits(integer, writer);
                    // The digits occupy digitBuffer from the returned start index to its end.
                    writer.Write(digitBuffer, start, 20 - start);
                }
                return position;
            }
            string text = Format(number);
            writer.Write(text);
            return position;
        }

        private string Format(double number)
        {
            return number.ToString(StringDecoder.Decode(-1297343429), CultureInfo.InvariantCulture.NumberFormat);
        }

        private int WriteDigits(long number, ContentWriter writer)
        {
            // The sign goes straight to the writer; only the digits go into the buffer.
            if (number < 0L)
            {
                writer.Write((byte)'-');
                number = -number;
            }
            if (digitBuffer == null)
            {
                digitBuffer = new byte[20];
            }
            int index = 20;
            long quotient;
            // Digits fill the buffer from the end backwards, so 305 leaves index at 17 with '3',
            // '0', '5' after it.
            for (; number > 0L; number = quotient)
            {
                quotient = number / 10L;
                digitBuffer[--index] = (byte)('0' + number - quotient * 10L);
            }
            return index;
        }

        private bool IsNoBreakSpace(char c)
        {
            return c == 160;
        }

        public bool TryParseDigits(byte[] data, out double number, out int length)
        {
            number = 0d;
            char c;
            int i;
            bool hasDot = false;
            bool negative = false;
            double divisor = 1d;
            length = 0;
            string prefix = StringDecoder.Decode(-1297343471);
            bool matches = true;
            // If the data starts with the decoded prefix, the result is 0 and only that prefix is
            // consumed.
            for (i = 0; i < prefix.Length; i++)
            {
                if (prefix[i] != data[i])
                {
                    matches = false;
                    break;
                }
            }
            if (matches)
            {
                length = prefix.Length;
                number = 0d;
                return true;
            }
            int count = data.Length;
            // Digits build up as an integer while the divisor counts digits after the dot; a '-'
            // or '+' anywhere sets the sign, and no-break spaces (code 160) are skipped.
            while (length < count)
            {
                c = (char)data[length];
                if (c >= '0' && c <= '9')
                {
                    number = number * 10d + c - 48d;
                    if (hasDot)
                    {
                        divisor *= 10d;
                    }
                }
                else if (c == '.')
                {
                    hasDot = true;
                }
                else if (c == '-')
                {
                    negative = true;
                }
                else if (c == '+')
                {
                    negative = false;
                }
                else if (!IsNoBreakSpace(c))
                {
                    break;
                }
                length = length + 1;
            }
            if (negative)
            {
                number = -number;
            }
            // For "12.5 " the loop gives number 125 and divisor 10, so the result is 12.5 with
            // length 4.
            if (hasDot)
            {
                number = number / divisor;
            }
            // Success needs at least one consumed byte and one more byte after it, so a number
            // that ends the array fails here.
            return length > 0 && length < count;
        }

        public void Deserialize(ITextReader reader, ref IPdfObject result)
        {
            char c;
            double number = 0d;
            bool hasDot = false;
            bool negative = false;
            double divisor = 1d;
            int zero = '0';
            try
            {
                // Leading whitespace and NUL characters are skipped.
                do
                {
                    c = reader.ReadChar();
                } while (char.IsWhiteSpace(c) || c == 0);
                while (true)
                {
                    if (c >= '0' && c <= '9')
                    {
                        number = number * 10d + c - zero;
                        if (hasDot)
                        {
                            divisor *= 10d;
                        }
                    }
                    else if (c == '.')
                    {
                        hasDot = true;
                    }
                    else if (c == '-')
                    {
                        negative = true;
                    }
                    else if (c == '+')
                    {
                        negative = false;
                    }
                    else if (!IsNoBreakSpace(c))
                    {
                        // The terminating character is pushed back so the next token starts with
                        // it.
                        reader.Seek(-1L, SeekOrigin.Current);
                        break;
                    }
                    c = reader.ReadChar();
                }
            }
            catch (EndOfStreamException)
            {
                // If the stream runs out, a near-zero value leaves the result untouched; otherwise
                // the sign and scale are still applied below.
                if (Math.Abs(number) < 1e-08)
                {
                    return;
                }
            }
            // The sign and then the scale are applied after the loop, and the result is stored
            // through AnnotationFactory.Normalize into the instance passed by reference.
            if (negative)
            {
                number = -number;
            }
            if (hasDot)
            {
                number /= divisor;
            }
            ((NumberValue)result).value = AnnotationFactory.Normalize(number);
        }
    }
}

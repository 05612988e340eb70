/*
 * A variant with type code 0x1a that holds a 16-bit signed value. Value2 and AssignFrom turn many
 * numeric sources into that value. Most paths use explicit casts, which truncate silently in an
 * unchecked context. The Convert.ToInt16 paths throw on overflow instead. Clone copies both the
 * value and the flags.
 */
using System;

internal sealed class Int16Value : VariantBase
{
    private short value;

    public Int16Value() : base(0x1a)
    {
    }

    public short GetValue()
    {
        return this.value;
    }

    public void SetValue(short value)
    {
        this.value = value;
    }

    public override object Value3()
    {
        return this.GetValue();
    }

    /// <summary>
    /// Integer casts keep the low 16 bits, so an int of 70000 is stored as 4464. Float and double
    /// casts drop the fraction toward zero, so 2.9 is stored as 2.
    /// </summary>
    public override void Value2(object value)
    {
        if (value is int)
        {
            this.SetValue((short) ((int) value));
        }
        else if (value is long)
        {
            this.SetValue((short) ((long) value));
        }
        else if (value is ushort)
        {
            this.SetValue((short) ((ushort) value));
        }
        else if (value is uint)
        {
            this.SetValue((short) ((uint) value));
        }
        else if (value is ulong)
        {
            this.SetValue((short) ((ulong) value));
        }
        else if (value is float)
        {
            this.SetValue((short) ((float) value));
        }
        else if (value is double)
        {
            this.SetValue((short) ((double) value));
        }
        else
        {
            // Other types go through Convert.ToInt16. It parses strings, returns 0 for null, and
            // throws on out-of-range or unconvertible input.
            this.SetValue(System.Convert.ToInt16(value));
        }
    }

    public override VariantBase Clone()
    {
        Int16Value copy = new Int16Value();
        copy.SetValue(this.value);
        copy.SetFlags(this.GetFlags());
        return copy;
    }

    /// <summary>
    /// Picks the conversion from the other variant's type code and returns this. Unknown codes
    /// throw ArgumentOutOfRangeException.
    /// </summary>
    public override VariantBase AssignFrom(VariantBase other)
    {
        // Flags are copied before the switch, so they have already changed when an unknown type
        // code throws.
        this.SetFlags(other.GetFlags());
        switch (other.GetVariantType())
        {
            case 0:
                this.SetValue((short) ((int) ((NativeIntValue) other).Value()));
                break;

            case 1:
                this.SetValue((short) ((ByteFlag) other).GetValue());
                break;

            case 3:
                this.SetValue((short) ((LongValue) other).GetValue());
                break;

            // Codes 7 and 0x13 use Convert.ToInt16, so they throw on overflow where the cast cases
            // truncate.
            case 7:
                this.SetValue(System.Convert.ToInt16(((NintHolder) other).GetValue()));
                break;

            case 8:
                this.SetValue((short) ((ShortRef) other).GetValue());
                break;

            case 12:
                this.SetValue((short) ((CellIndex) other).GetValue());
                break;

            case 13:
                this.SetValue((short) ((ByteCount) other).GetValue());
                break;

            case 14:
                this.SetValue((short) ((LongCount) other).GetValue());
                break;

            // A boolean becomes 1 or 0 through Convert.ToByte.
            case 15:
                this.SetValue((short) System.Convert.ToByte(((BoolValue) other).GetValue()));
                break;

            case 0x10:
                this.SetValue((short) ((UInt16Variant) other).GetWord());
                break;

            case 0x11:
                this.SetValue((short) ((ColorIndex) other).GetValue());
                break;

            case 0x13:
                this.SetValue(System.Convert.ToInt16(((EnumHolder) other).GetValue()));
                break;

            case 0x16:
                this.SetValue((short) ((LongRef) other).GetValue());
                break;

            case 0x1a:
                this.SetValue(((Int16Value) other).GetValue());
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}

/*
 * Integer value node tagged with kind code 1 by its base constructor. The BoxedValue setter
 * narrows unsigned and floating types with casts and hands other types to Convert.ToInt32.
 * CopyFrom reads the source's kind code, casts the source to the matching concrete type and
 * converts its value. Clone and CopyFrom both carry over the base attribute read by mzk and
 * written by byl.
 */
using System;

internal sealed class Int32Value : ValueBase
{
    private int number;

    /// <summary>
    /// Kind code 1 is the code CopyFrom maps back to Int32Value.
    /// </summary>
    public Int32Value() : base(1)
    {
    }

    public Int32Value(int number) : this()
    {
        this.number = number;
    }

    public int Value()
    {
        return number;
    }

    public void Value(int number)
    {
        this.number = number;
    }

    public override object BoxedValue
    {
        get
        {
            return Value();
        }
        set
        {
            int converted;
            // In the default unchecked context the casts wrap or truncate: a uint of 4294967295
            // becomes -1 and a double of 2.9 becomes 2. The final Convert.ToInt32 branch throws on
            // out-of-range input instead.
            if (value is ushort)
            {
                converted = (ushort)value;
            }
            else if (value is uint)
            {
                converted = (int)(uint)value;
            }
            else if (value is long)
            {
                converted = (int)(long)value;
            }
            else if (value is ulong)
            {
                converted = (int)(ulong)value;
            }
            else if (value is float)
            {
                converted = (int)(float)value;
            }
            else if (value is double)
            {
                converted = (int)(double)value;
            }
            else
            {
                converted = Convert.ToInt32(value);
            }
            Value(converted);
        }
    }

    public override ValueBase Clone()
    {
        Int32Value clone = new Int32Value();
        clone.Value(number);
        clone.byl(mzk());
        return clone;
    }

    public override ValueBase CopyFrom(ValueBase other)
    {
        // The attribute is copied before the switch, so if an unknown kind code throws, this
        // attribute has already changed while number has not.
        this.byl(other.mzk());
        int kind = other.byl();
        int converted;
        // Each case assumes the source's runtime type matches its kind code; a mismatch fails the
        // cast. Cases using Convert check the range, while the plain casts (codes 0, 3, 8, 14, 20,
        // 22) truncate or wrap.
        switch (kind)
        {
            case 15:
                converted = Convert.ToByte(((ByteVariant)other).eyb());
                break;
            case 12:
                converted = ((ByteValue)other).Value2();
                break;
            case 26:
                converted = ((SizedValue)other).dyk();
                break;
            case 1:
                converted = ((Int32Value)other).Value();
                break;
            case 17:
                converted = ((SByteValue)other).ReadValue();
                break;
            case 16:
                converted = ((UShortValue)other).GetValue();
                break;
            case 13:
                converted = Convert.ToInt32(((LongVariant)other).GetLong());
                break;
            case 19:
                converted = Convert.ToInt32(((EnumSetting)other).abi());
                break;
            case 7:
                converted = Convert.ToInt32(((ValueNode)other).ReadValue());
                break;
            case 0:
                converted = (int)((IntPtrValue)other).GetNativeValue();
                break;
            case 20:
                converted = (int)(uint)((IdValue)other).Id();
                break;
            case 22:
                converted = (int)((DecimsytaFennt)other).ecr();
                break;
            case 8:
                converted = (int)((DoubleValueNode)other).NumberValue();
                break;
            case 14:
                converted = (int)((ByteArrayVariant)other).gbj();
                break;
            case 3:
                converted = (int)((BranchTarget)other).gbt();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        Value(converted);
        return this;
    }
}

/// <summary>
/// Property value with type code 12 that stores a single byte. SetValue3 narrows boxed numbers of
/// eight primitive types by casting and hands anything else to Convert.ToByte. CopyFrom picks a
/// conversion based on the other value's type code. Clone and CopyFrom also carry over the value
/// held through jyr and jys.
/// </summary>
internal sealed class ShortField : PropertyValue
{
    private byte byteValue;

    public ShortField()
        : base((short)12)
    {
    }

    public byte GetValue()
    {
        return byteValue;
    }

    public void SetValue(byte byteValue)
    {
        this.byteValue = byteValue;
    }

    public override PropertyValue Clone()
    {
        ShortField copy = new ShortField();
        copy.SetValue(byteValue);
        copy.jys(jyr());
        return copy;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object GetValue5()
    {
        return GetValue();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetValue3(object value)
    {
        // In an unchecked context the integer casts keep only the low 8 bits, so int 300 becomes
        // 44. The float and double casts drop any fraction, so 3.9 becomes 3.
        if (value is short)
        {
            SetValue((byte)(short)value);
        }
        else if (value is int)
        {
            SetValue((byte)(int)value);
        }
        else if (value is long)
        {
            SetValue((byte)(long)value);
        }
        else if (value is ushort)
        {
            SetValue((byte)(ushort)value);
        }
        else if (value is uint)
        {
            SetValue((byte)(uint)value);
        }
        else if (value is ulong)
        {
            SetValue((byte)(ulong)value);
        }
        else if (value is float)
        {
            SetValue((byte)(float)value);
        }
        else if (value is double)
        {
            SetValue((byte)(double)value);
        }
        else
        {
            // Other types go through Convert.ToByte, which throws OverflowException outside 0 to
            // 255, rounds numeric input rather than truncating it, and returns 0 for null.
            SetValue(System.Convert.ToByte(value));
        }
    }

    public override PropertyValue CopyFrom(PropertyValue other)
    {
        // jyr is copied before the switch, so it has already been overwritten when an unsupported
        // type code throws.
        jys(other.jyr());
        switch (other.jyq())
        {
            case 15:
                SetValue(System.Convert.ToByte(((BooleanValue)other).GetValue2()));
                break;

            case 12:
                SetValue(((ShortField)other).GetValue());
                break;

            case 26:
                SetValue((byte)((ShortValueCell)other).Value());
                break;

            case 1:
                SetValue((byte)((IndexedEntry)other).nva());
                break;

            case 13:
                SetValue((byte)((IntegerValue)other).GetValue());
                break;

            case 17:
                SetValue((byte)((SByteValue)other).ReadValue());
                break;

            case 19:
                SetValue(System.Convert.ToByte(((EnumValueHolder)other).doi()));
                break;

            case 8:
                SetValue((byte)((DoubleNode)other).GetValue3());
                break;

            case 22:
                SetValue((byte)((DoubleField)other).qyu());
                break;

            // The boxed native integer is unboxed as IntPtr, narrowed to int, then to byte.
            case 0:
                SetValue((byte)(int)(System.IntPtr)((NativeIntValue)other).Value());
                break;

            case 20:
                SetValue((byte)(uint)(System.UIntPtr)((NativeIntegerValue)other).BoxedValue2());
                break;

            case 16:
                SetValue((byte)((UShortValue)other).GetValue());
                break;

            case 3:
                SetValue((byte)((RowValue)other).GetValue());
                break;

            case 14:
                SetValue((byte)((UInt64Value)other).GetRawValue2());
                break;

            case 7:
                SetValue(System.Convert.ToByte(((ObjectCarrier)other).GetPayload()));
                break;

            default:
                // Type codes not listed, such as 2, raise ArgumentOutOfRangeException.
                throw new System.ArgumentOutOfRangeException();
        }
        return this;
    }
}

/*
 * Holds one unsigned 64-bit number behind the ValueBase interface and reports kind 13. Values come
 * in either as boxed objects through BoxedValue or from another ValueBase through ConvertFrom,
 * which picks a cast from the source's ValueKind. Clone copies both the number and its value type.
 */
using System;

internal sealed class UInt64Value : ValueBase
{
    private ulong value;

    public UInt64Value()
    {
    }

    public ulong GetValue()
    {
        return this.value;
    }

    public void SetValue(ulong value)
    {
        this.value = value;
    }

    public override object BoxedValue
    {
        get
        {
            return this.GetValue();
        }
        set
        {
            // Signed integers are cast directly, so in an unchecked context -1 becomes
            // 18446744073709551615. Float and double drop their fraction, so 3.9 gives 3. Any
            // other type goes through Convert.ToUInt64, which throws on negative or too-large
            // input.
            if (value is short)
                this.SetValue((ulong)(short)value);
            else if (value is int)
                this.SetValue((ulong)(int)value);
            else if (value is long)
                this.SetValue((ulong)(long)value);
            else if (value is float)
                this.SetValue((ulong)(float)value);
            else if (value is double)
                this.SetValue((ulong)(double)value);
            else
                this.SetValue(Convert.ToUInt64(value));
        }
    }

    public override ValueBase Clone()
    {
        UInt64Value clone = new UInt64Value();
        clone.SetValue(this.value);
        clone.SetValueType(this.GetValueType());
        return clone;
    }

    public override int ValueKind
    {
        get
        {
            return 13;
        }
    }

    public override ValueBase ConvertFrom(ValueBase src)
    {
        // The value type is taken from src before the switch, so it has already been replaced when
        // an unknown kind throws below.
        this.SetValueType(src.GetValueType());
        switch (src.ValueKind)
        {
            case 18:
                // The flag becomes 1 for true and 0 for false.
                this.SetValue(Convert.ToByte(((BooleanValue)src).GetFlag()));
                break;
            case 20:
                // An explicit decimal-to-ulong cast truncates toward zero and throws
                // OverflowException when the result is out of range.
                this.SetValue((ulong)((DecimalValue)src).GetValue());
                break;
            case 22:
                this.SetValue((ulong)((ShortVariant)src).GetShortValue());
                break;
            case 17:
                this.SetValue((ulong)((ShortValue)src).GetValue());
                break;
            case 3:
                this.SetValue((ulong)((SByteVariant)src).GetValue());
                break;
            case 7:
                this.SetValue((ulong)((UShortVariant)src).GetUShortValue());
                break;
            case 5:
                this.SetValue((ulong)((ByteValue)src).GetValue());
                break;
            case 23:
                this.SetValue((ulong)((Int64Variant)src).Value);
                break;
            case 13:
                this.SetValue(((UInt64Value)src).GetValue());
                break;
            case 16:
                this.SetValue(Convert.ToUInt64((object)((EnumValue)src).GetEnum()));
                break;
            case 14:
                this.SetValue(Convert.ToUInt64(((ObjectValue)src).Content));
                break;
            case 21:
                // The pointer is converted through long, so its signed value is reinterpreted as
                // unsigned.
                this.SetValue((ulong)(long)((IntPtrVariant)src).Pointer);
                break;
            case 9:
                this.SetValue((ulong)((UIntPtrValue)src).GetValue());
                break;
            case 0:
                this.SetValue((ulong)((FloatValue)src).Value);
                break;
            case 1:
                this.SetValue((ulong)((NumericValue)src).GetValue());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}

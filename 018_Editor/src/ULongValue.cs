/*
 * Stores an unsigned 64-bit value behind the ValueWrapper interface and passes the UInt64 type
 * code to the base constructor. SetValue2 accepts a boxed number of any type, and Merge copies
 * from another wrapper by its type code; both end in SetUnsignedValue. Merge changes this instance
 * and returns it, while Clone builds a separate copy that carries the same value and value type.
 */
using System;

internal sealed class ULongValue : ValueWrapper
{
    private ulong value;

    public ULongValue()
        : base(ValueTypeCode.UInt64)
    {
    }

    public ulong GetUnsignedValue()
    {
        return value;
    }

    public void SetUnsignedValue(ulong newValue)
    {
        value = newValue;
    }

    /// <summary>
    /// Boxes the ulong for callers of the object-typed API.
    /// </summary>
    public override object GetValue5()
    {
        return GetUnsignedValue();
    }

    public override void SetValue2(object newValue)
    {
        // short, int and long are cast directly, so in an unchecked context a negative input
        // wraps: int -1 becomes 18446744073709551615. float and double are truncated toward zero,
        // so 3.9 becomes 3.
        if (newValue is short)
        {
            SetUnsignedValue((ulong)(short)newValue);
            return;
        }
        if (newValue is int)
        {
            SetUnsignedValue((ulong)(int)newValue);
            return;
        }
        if (newValue is long)
        {
            SetUnsignedValue((ulong)(long)newValue);
            return;
        }
        if (newValue is float)
        {
            SetUnsignedValue((ulong)(float)newValue);
            return;
        }
        if (newValue is double)
        {
            SetUnsignedValue((ulong)(double)newValue);
            return;
        }
        // Every other type goes through Convert.ToUInt64, which throws OverflowException for
        // negative numbers and returns 0 for null.
        SetUnsignedValue(Convert.ToUInt64(newValue));
    }

    public override ValueWrapper Clone()
    {
        var copy = new ULongValue();
        copy.SetUnsignedValue(value);
        // Copies the value type as well, so the clone reports the same value type as this
        // instance.
        copy.SetValueType(GetValueType());
        return copy;
    }

    public override ValueWrapper Merge(ValueWrapper other)
    {
        // The value type is taken from other before the switch, so an unsupported type code throws
        // after the value type has already changed.
        SetValueType(other.GetValueType());
        switch (other.GetTypeCode())
        {
            case ValueTypeCode.Boolean:
                // Booleans become 0 or 1.
                SetUnsignedValue(Convert.ToByte(((BooleanValue)other).GetFlag()));
                break;
            case ValueTypeCode.Byte:
                SetUnsignedValue(((ByteValue)other).GetByteValue());
                break;
            case ValueTypeCode.Int16:
                SetUnsignedValue((ulong)((ShortValue)other).Value());
                break;
            case ValueTypeCode.Int32:
                SetUnsignedValue((ulong)((IntValue)other).GetValue2());
                break;
            case ValueTypeCode.SByte:
                SetUnsignedValue((ulong)((SByteValue)other).Value());
                break;
            case ValueTypeCode.UInt16:
                SetUnsignedValue(((UShortValue)other).GetValue3());
                break;
            case ValueTypeCode.UInt32:
                SetUnsignedValue(((UnsignedValue)other).GetValue4());
                break;
            case ValueTypeCode.Int64:
                SetUnsignedValue((ulong)((LongValue)other).GetLongValue());
                break;
            case ValueTypeCode.UInt64:
                SetUnsignedValue(((ULongValue)other).GetUnsignedValue());
                break;
            case ValueTypeCode.Enum:
                SetUnsignedValue(Convert.ToUInt64(((EnumPropertyValue)other).GetEnumValue()));
                break;
            case ValueTypeCode.Object:
                SetUnsignedValue(Convert.ToUInt64(((ObjectValue)other).GetStoredValue()));
                break;
            case ValueTypeCode.IntPtr:
                // IntPtr goes through long first, so a negative pointer value wraps like the
                // signed cases.
                SetUnsignedValue((ulong)(long)((PointerValue)other).Pointer());
                break;
            case ValueTypeCode.UIntPtr:
                SetUnsignedValue((ulong)((NativeUnsignedValue)other).Value());
                break;
            case ValueTypeCode.Single:
                SetUnsignedValue((ulong)((FloatValue)other).Value());
                break;
            case ValueTypeCode.Double:
                SetUnsignedValue((ulong)((DoubleValue)other).GetNumber());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}

/*
 * Wraps a uint as a ValueWrapper tagged InlineBaseKind.UInt32, with typed access through GetValue4
 * and SetValue and boxed access through GetValue5 and SetValue2. Clone copies both the number and
 * the value type. Merge takes another wrapper's value type, converts that wrapper's number to uint
 * according to its type code, and returns this instance.
 */
using System;

internal sealed class UnsignedValue : ValueWrapper
{
    private uint currentValue;

    public UnsignedValue() : base(InlineBaseKind.UInt32)
    {
    }

    public uint GetValue4()
    {
        return this.currentValue;
    }

    public void SetValue(uint value)
    {
        this.currentValue = value;
    }

    public override object GetValue5()
    {
        return this.GetValue4();
    }

    public override void SetValue2(object value)
    {
        // Signed and floating types are cast directly; in the default unchecked context -1 becomes
        // 4294967295 and 3.9 is truncated to 3.
        if (value is short)
        {
            this.SetValue((uint)(short)value);
        }
        else if (value is int)
        {
            this.SetValue((uint)(int)value);
        }
        else if (value is long)
        {
            this.SetValue((uint)(long)value);
        }
        else if (value is ulong)
        {
            this.SetValue((uint)(ulong)value);
        }
        else if (value is float)
        {
            this.SetValue((uint)(float)value);
        }
        else if (value is double)
        {
            this.SetValue((uint)(double)value);
        }
        else
        {
            // All other types go through Convert.ToUInt32, which rounds instead of truncating
            // (2.5m gives 2, 3.5m gives 4), returns 0 for null, and throws for values out of range
            // or types it cannot convert.
            this.SetValue(Convert.ToUInt32(value));
        }
    }

    public override ValueWrapper Clone()
    {
        // The copy starts as a fresh UInt32 wrapper and then receives this number and this value
        // type.
        UnsignedValue copy = new UnsignedValue();
        copy.SetValue(this.currentValue);
        copy.SetValueType(this.GetValueType());
        return copy;
    }

    public override ValueWrapper Merge(ValueWrapper other)
    {
        // The value type is copied before converting, and the type code decides which wrapper
        // subclass other is cast to.
        this.SetValueType(other.GetValueType());
        switch (other.GetTypeCode())
        {
            case InlineBaseKind.Boolean:
                // Convert.ToByte turns true into 1 and false into 0.
                SetValue((uint)Convert.ToByte(((BooleanValue)other).GetFlag()));
                break;
            case InlineBaseKind.Byte:
                SetValue((uint)((ByteValue)other).GetByteValue());
                break;
            case InlineBaseKind.Int16:
                SetValue((uint)((ShortValue)other).Value);
                break;
            case InlineBaseKind.Int32:
                SetValue((uint)((IntValue)other).GetValue2());
                break;
            case InlineBaseKind.SByte:
                SetValue((uint)((SByteValue)other).Value);
                break;
            case InlineBaseKind.UInt16:
                SetValue((uint)((UShortValue)other).GetValue3());
                break;
            case InlineBaseKind.UInt32:
                SetValue(((UnsignedValue)other).GetValue4());
                break;
            case InlineBaseKind.Int64:
                SetValue((uint)((LongValue)other).GetLongValue());
                break;
            case InlineBaseKind.UInt64:
                SetValue((uint)((ULongValue)other).GetUnsignedValue());
                break;
            case InlineBaseKind.Enum:
                SetValue(Convert.ToUInt32((object)((EnumPropertyValue)other).GetEnumValue()));
                break;
            case InlineBaseKind.Object:
                SetValue(Convert.ToUInt32(((ObjectValue)other).GetStoredValue()));
                break;
            case InlineBaseKind.IntPtr:
                SetValue((uint)(int)((PointerValue)other).Pointer);
                break;
            case InlineBaseKind.UIntPtr:
                SetValue((uint)((NativeUnsignedValue)other).Value);
                break;
            case InlineBaseKind.Single:
                SetValue((uint)((FloatValue)other).Value);
                break;
            case InlineBaseKind.Double:
                SetValue((uint)((DoubleValue)other).GetNumber());
                break;
            default:
                // Any other type code throws ArgumentOutOfRangeException, after the value type has
                // already been copied.
                throw new System.ArgumentOutOfRangeException();
        }
        return this;
    }
}

using System;

#pragma warning disable
internal sealed class SByteVariant : ValueBase
{
    private sbyte value;

    public SByteVariant()
    {
    }

    public sbyte GetValue()
    {
        return value;
    }

    public void SetValue(sbyte newValue)
    {
        value = newValue;
    }

    public override object BoxedValue
    {
        get
        {
            return GetValue();
        }
        set
        {
            switch (value)
            {
                case byte b:
                    SetValue((sbyte)b);
                    break;
                case short s:
                    SetValue((sbyte)s);
                    break;
                case int i:
                    SetValue((sbyte)i);
                    break;
                case long l:
                    SetValue((sbyte)l);
                    break;
                case ushort ui:
                    SetValue((sbyte)ui);
                    break;
                case uint u:
                    SetValue((sbyte)u);
                    break;
                case ulong ul:
                    SetValue((sbyte)ul);
                    break;
                case float f:
                    SetValue((sbyte)f);
                    break;
                case double d:
                    SetValue((sbyte)d);
                    break;
                default:
                    SetValue(Convert.ToSByte(value));
                    break;
            }
        }
    }

    public override ValueBase Clone()
    {
        SByteVariant copy = new SByteVariant();
        copy.SetValue(value);
        copy.SetValueType(GetValueType());
        return copy;
    }

    public override int ValueKind
    {
        get
        {
            return 3;
        }
    }

    public override ValueBase CopyFrom(ValueBase other)
    {
        SetValueType(other.GetValueType());
        switch (other.ValueKind)
        {
            case 18:
                SetValue(Convert.ToSByte(((BooleanValue) other).GetFlag()));
                break;
            case 3:
                SetValue(((SByteVariant) other).GetValue());
                break;
            case 16:
                SetValue(Convert.ToSByte(((EnumValue) other).GetEnum()));
                break;
            case 20:
                SetValue((sbyte) ((DecimalValue) other).GetValue());
                break;
            case 22:
                SetValue((sbyte) ((ShortVariant) other).GetShortValue());
                break;
            case 17:
                SetValue((sbyte) ((ShortValue) other).GetValue());
                break;
            case 7:
                SetValue((sbyte) ((UShortVariant) other).GetUShortValue());
                break;
            case 5:
                SetValue((sbyte) ((ByteValue) other).GetValue());
                break;
            case 23:
                SetValue((sbyte) ((Int64Variant) other).Value);
                break;
            case 13:
                SetValue((sbyte) ((UInt64Value) other).GetValue());
                break;
            case 14:
                SetValue(Convert.ToSByte(((ObjectValue) other).Content));
                break;
            case 21:
                SetValue((sbyte) (int)(IntPtr) ((IntPtrVariant) other).Pointer);
                break;
            case 0:
                SetValue((sbyte) ((FloatValue) other).Value);
                break;
            case 1:
                SetValue((sbyte) ((NumericValue) other).GetValue());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        return this;
    }
}

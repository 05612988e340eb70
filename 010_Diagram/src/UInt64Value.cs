/*
 * Property value of kind UInt64 that stores one ulong and converts into it, from boxed numbers
 * through SetValue3 and from other PropertyValue kinds through CopyFrom. Clone and CopyFrom carry
 * the tag along with the number.
 */
using System;

internal sealed class UInt64Value : PropertyValue
{
    private ulong rawValue;

    public UInt64Value() : base(ValueKind.UInt64)
    {
    }

    public ulong GetRawValue2()
    {
        return rawValue;
    }

    public void SetRawValue(ulong value)
    {
        rawValue = value;
    }

    public override object GetValue5()
    {
        return GetRawValue2();
    }

    public override void SetValue3(object value)
    {
        // A boxed number has to be unboxed to its exact type before a numeric cast, and casting
        // the object straight to ulong would throw for these types, so each one is matched first.
        // Floating values lose their fraction: 3.9 becomes 3.
        if (value is short)
        {
            SetRawValue((ulong)(short)value);
        }
        else if (value is int)
        {
            SetRawValue((ulong)(int)value);
        }
        else if (value is long)
        {
            SetRawValue((ulong)(long)value);
        }
        else if (value is float)
        {
            SetRawValue((ulong)(float)value);
        }
        else if (value is double)
        {
            SetRawValue((ulong)(double)value);
        }
        else
        {
            // Every other value, including a boxed ulong, goes through Convert.ToUInt64.
            SetRawValue(Convert.ToUInt64(value));
        }
    }

    public override PropertyValue Clone()
    {
        var param = new UInt64Value();
        param.SetRawValue(rawValue);
        param.SetTag(GetTag());
        return param;
    }

    /// <summary>
    /// Copies the tag, reads the source through the accessor of its kind and converts that number.
    /// Boolean gives 0 or 1, and any kind not listed throws ArgumentOutOfRangeException. Returns
    /// this, so a call can be chained.
    /// </summary>
    public override PropertyValue CopyFrom(PropertyValue value)
    {
        SetTag(value.GetTag());
        switch (value.GetKind())
        {
            case ValueKind.Boolean:
                SetRawValue((ulong)Convert.ToByte(((BooleanValue)value).GetValue2()));
                break;
            case ValueKind.ShortField:
                SetRawValue((ulong)((ShortField)value).GetValue());
                break;
            case ValueKind.ShortValueCell:
                SetRawValue((ulong)((ShortValueCell)value).Value);
                break;
            case ValueKind.IndexedEntry:
                SetRawValue((ulong)((IndexedEntry)value).GetValue());
                break;
            case ValueKind.SByte:
                SetRawValue((ulong)((SByteValue)value).ReadValue());
                break;
            case ValueKind.UInt16:
                SetRawValue((ulong)((UShortValue)value).GetValue());
                break;
            case ValueKind.Row:
                SetRawValue((ulong)((RowValue)value).GetValue());
                break;
            case ValueKind.Integer:
                SetRawValue((ulong)((IntegerValue)value).GetValue());
                break;
            case ValueKind.UInt64:
                SetRawValue(((UInt64Value)value).GetRawValue2());
                break;
            case ValueKind.Enum:
                SetRawValue(Convert.ToUInt64((object)((EnumValueHolder)value).GetValue()));
                break;
            case ValueKind.Object:
                SetRawValue(Convert.ToUInt64(((ObjectCarrier)value).GetPayload()));
                break;
            case ValueKind.IntPtr:
                // The native integer is widened to long before the conversion to ulong.
                SetRawValue((ulong)(long)(IntPtr)((NativeIntValue)value).Value);
                break;
            case ValueKind.UIntPtr:
                SetRawValue((ulong)(UIntPtr)((NativeIntegerValue)value).BoxedValue2());
                break;
            case ValueKind.DoubleField:
                SetRawValue((ulong)((DoubleField)value).GetValue());
                break;
            case ValueKind.Double:
                SetRawValue((ulong)((DoubleNode)value).GetValue3());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}

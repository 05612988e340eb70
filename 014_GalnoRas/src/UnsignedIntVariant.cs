/*
 * Holds a uint value with a tag and kind code 3. Values can be set from boxed numbers, copied from
 * other variants by their kind code, or cloned with the tag included.
 */
using System;

internal sealed class UnsignedIntVariant : ValueBase2
{
    private uint value;

    /// <summary>
    /// Kind 3 is also the code CopyFrom handles as UnsignedIntVariant.
    /// </summary>
    public UnsignedIntVariant()
        : base(3)
    {
    }

    public uint GetValue()
    {
        return value;
    }

    public void SetValue(uint newValue)
    {
        value = newValue;
    }

    public override object GetValueAsObject()
    {
        return GetValue();
    }

    /// <summary>
    /// Numeric types use plain casts, so in an unchecked context an int of -1 becomes 4294967295
    /// and a double of 3.9 becomes 3. Anything else goes through Convert.ToUInt32, which throws on
    /// out-of-range values.
    /// </summary>
    public override void SetValueFromObject(object newValue)
    {
        if (newValue is short shortValue)
            SetValue((uint)shortValue);
        else if (newValue is int intValue)
            SetValue((uint)intValue);
        else if (newValue is long longValue)
            SetValue((uint)longValue);
        else if (newValue is ulong ulongValue)
            SetValue((uint)ulongValue);
        else if (newValue is float floatValue)
            SetValue((uint)floatValue);
        else if (newValue is double doubleValue)
            SetValue((uint)doubleValue);
        else
            SetValue(Convert.ToUInt32(newValue));
    }

    /// <summary>
    /// The copy gets both the value and the tag, so it is independent of this instance.
    /// </summary>
    public override ValueBase2 Clone()
    {
        var copy = new UnsignedIntVariant();
        copy.SetValue(value);
        copy.SetTag(GetTag());
        return copy;
    }

    /// <summary>
    /// The tag is copied before the kind is checked, so an unsupported kind throws after the tag
    /// has already been overwritten. Each case casts the source to the class that matches its kind
    /// code.
    /// </summary>
    public override ValueBase2 CopyFrom(ValueBase2 source)
    {
        SetTag(source.GetTag());
        switch (source.GetKind())
        {
            case 15:
                // A boolean becomes 1 when enabled and 0 otherwise.
                SetValue(Convert.ToByte(((BooleanValue)source).GetEnabled()));
                break;
            case 12:
                SetValue(((ByteWrapper)source).GetValue());
                break;
            case 26:
                SetValue((uint)((ExtensionCodeHolder)source).GetValue());
                break;
            case 1:
                SetValue((uint)((IntegerValue)source).GetValue());
                break;
            case 17:
                SetValue((uint)((SByteVariant)source).GetValue());
                break;
            case 16:
                SetValue(((UShortValue)source).GetValue());
                break;
            case 3:
                SetValue(((UnsignedIntVariant)source).GetValue());
                break;
            case 13:
                SetValue((uint)((LongValue)source).GetValue());
                break;
            case 14:
                SetValue((uint)((UInt64Variant)source).GetValue());
                break;
            case 19:
                SetValue(Convert.ToUInt32(((EnumHolder)source).GetValue()));
                break;
            case 7:
                SetValue(Convert.ToUInt32(((AngleOption)source).GetValue()));
                break;
            case 0:
                // A native int is narrowed to int before the cast to uint.
                SetValue((uint)(int)((NativeIntValue)source).GetValue());
                break;
            case 20:
                SetValue((uint)((UnsignedPointerValue)source).GetValue());
                break;
            case 22:
                SetValue((uint)((FloatOption)source).Value());
                break;
            case 8:
                SetValue((uint)((DoubleVariant)source).GetValue());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}

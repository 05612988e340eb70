/*
 * Variant of kind 14 that holds an unsigned 64-bit integer. SetRawValue converts a boxed number
 * according to its runtime type. AssignFrom copies another variant's metadata and then converts
 * its payload according to that variant's kind code, throwing ArgumentOutOfRangeException for
 * codes it does not list. Clone copies both value and metadata into a fresh instance.
 */
using System;

internal sealed class UInt64Variant : ValueBase2
{
    private ulong value;

    public UInt64Variant() : base(14)
    {
    }

    public ulong GetValue()
    {
        return value;
    }

    public void SetValue(ulong value)
    {
        this.value = value;
    }

    public override object GetRawValue()
    {
        return GetValue();
    }

    public override void SetRawValue(object value)
    {
        switch (value)
        {
            // In the default unchecked context these casts wrap negatives, so -1 becomes
            // 18446744073709551615, and float or double values lose their fraction, so 3.9 becomes
            // 3.
            case short shortValue:
                SetValue((ulong)shortValue);
                break;
            case int intValue:
                SetValue((ulong)intValue);
                break;
            case long longValue:
                SetValue((ulong)longValue);
                break;
            case float floatValue:
                SetValue((ulong)floatValue);
                break;
            case double doubleValue:
                SetValue((ulong)doubleValue);
                break;
            default:
                {
                    // Other types go through Convert.ToUInt64, which throws OverflowException for
                    // negatives instead of wrapping.
                    SetValue(Convert.ToUInt64(value));
                }
                break;
        }
    }

    public override ValueBase2 Clone()
    {
        UInt64Variant copy = new UInt64Variant();
        copy.SetValue(value);
        copy.SetMetadata(GetMetadata());
        return copy;
    }

    public override ValueBase2 AssignFrom(ValueBase2 source)
    {
        // Metadata is copied before the kind is checked, so it is overwritten even when an unknown
        // kind then throws.
        this.SetMetadata(source.GetMetadata());
        switch (source.GetKind())
        {
            case 15:
                // true becomes 1 and false becomes 0.
                SetValue((ulong)Convert.ToByte(((BooleanValue)source).GetEnabled()));
                break;
            case 12:
                SetValue((ulong)((ByteWrapper)source).GetValue());
                break;
            case 26:
                SetValue((ulong)((ExtensionCodeHolder)source).GetCode());
                break;
            case 1:
                SetValue((ulong)((IntegerValue)source).GetValue());
                break;
            case 17:
                SetValue((ulong)((SByteVariant)source).GetValue());
                break;
            case 16:
                SetValue((ulong)((UShortValue)source).GetValue());
                break;
            case 3:
                SetValue((ulong)((UnsignedIntVariant)source).GetValue());
                break;
            case 13:
                SetValue((ulong)((LongValue)source).GetValue());
                break;
            case 14:
                SetValue(((UInt64Variant)source).GetValue());
                break;
            case 19:
                SetValue(Convert.ToUInt64((object)((EnumHolder)source).GetEnumValue()));
                break;
            case 7:
                SetValue(Convert.ToUInt64(((AngleOption)source).GetAngle()));
                break;
            case 0:
                // Going through long sign-extends the native value first, so a negative one wraps
                // to a large unsigned number.
                SetValue((ulong)(long)((NativeIntValue)source).GetValue());
                break;
            case 20:
                SetValue((ulong)((UnsignedPointerValue)source).GetValue());
                break;
            case 22:
                SetValue((ulong)((FloatOption)source).Value());
                break;
            case 8:
                SetValue((ulong)((DoubleVariant)source).GetValue());
                break;
            default: throw new ArgumentOutOfRangeException();
        }
        // Returns this instance, so the call can be chained.
        return this;
    }
}

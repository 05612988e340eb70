/*
 * Holds a signed 64-bit value as kind 13 of the ValueBase2 family. It converts boxed objects and
 * other value kinds into a long. SetBoxedValue casts unsigned and floating inputs and passes
 * everything else to Convert.ToInt64. CopyFrom reads the source's kind code, casts the source to
 * the matching class, and takes its state along with its value. Clone returns a new LongValue with
 * the same value and state.
 */
using System;

internal sealed class LongValue : ValueBase2
{
    private long value;

    /// <summary>
    /// 13 is this class's kind code, which CopyFrom also matches for a LongValue source.
    /// </summary>
    public LongValue() : base(13)
    {
    }

    public LongValue(long value) : this()
    {
        this.value = value;
    }

    public long GetValue()
    {
        return value;
    }

    public void SetValue(long value)
    {
        this.value = value;
    }

    public override object GetBoxedValue()
    {
        return GetValue();
    }

    public override void SetBoxedValue(object value)
    {
        if (value is ulong)
        {
            // A cast, unlike Convert.ToInt64, does not throw for values above long.MaxValue;
            // without overflow checking they wrap, so ulong.MaxValue becomes -1.
            SetValue((long)(ulong)value);
            return;
        }
        if (value is float)
        {
            // Casting truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2, whereas
            // Convert.ToInt64 would round 2.9 to 3.
            SetValue((long)(float)value);
            return;
        }
        if (value is double)
        {
            SetValue((long)(double)value);
            return;
        }
        // Everything else, such as int, decimal or numeric strings, uses Convert.ToInt64, which
        // returns 0 for null.
        SetValue(Convert.ToInt64(value));
    }

    public override ValueBase2 Clone()
    {
        var clone = new LongValue();
        clone.SetValue(value);
        clone.SetState(GetState());
        return clone;
    }

    public override ValueBase2 CopyFrom(ValueBase2 source)
    {
        // State is copied before the kind is checked, so an unlisted kind throws
        // ArgumentOutOfRangeException after the state has already been overwritten.
        SetState(source.GetState());
        switch (source.GetKind())
        {
            case 15:
                // Kind 15 maps true to 1 and false to 0.
                SetValue(Convert.ToByte(((BooleanValue)source).GetEnabled()));
                break;
            case 12:
                SetValue(((ByteWrapper)source).GetValue());
                break;
            case 26:
                SetValue((long)((ExtensionCodeHolder)source).GetValue());
                break;
            case 1:
                SetValue(((IntegerValue)source).GetValue());
                break;
            case 17:
                SetValue(((SByteVariant)source).GetValue());
                break;
            case 16:
                SetValue(((UShortValue)source).GetValue());
                break;
            case 3:
                SetValue(((UnsignedIntVariant)source).GetValue());
                break;
            case 13:
                SetValue(((LongValue)source).GetValue());
                break;
            case 14:
                // Like the boxed ulong path, large values wrap to negatives unless overflow
                // checking is on.
                SetValue((long)((UInt64Variant)source).GetValue());
                break;
            case 19:
                SetValue(Convert.ToInt64(((EnumHolder)source).GetValue()));
                break;
            case 7:
                SetValue(Convert.ToInt64(((AngleOption)source).GetValue()));
                break;
            case 0:
                SetValue((long)((NativeIntValue)source).GetValue());
                break;
            case 20:
                SetValue((long)(ulong)((UnsignedPointerValue)source).GetValue());
                break;
            case 22:
                // The floating kinds 22 and 8 truncate toward zero, the same as the boxed float
                // and double inputs.
                SetValue((long)((FloatOption)source).Value());
                break;
            case 8:
                SetValue((long)((DoubleVariant)source).GetValue());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}

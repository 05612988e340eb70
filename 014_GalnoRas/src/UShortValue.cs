using System;

/// <summary>Holds an unsigned 16-bit value.</summary>
internal sealed class UShortValue : ValueBase2
{
    /// <summary>
    /// Backing value; it starts at zero until a setter runs.
    /// </summary>
    ushort privateValue;
    /// <summary>Initializes a new instance of the UShortValue class.</summary>
    public UShortValue() : base(16)
    {
    }
    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <value>The value.</value>
    public ushort GetValue()
    {
        return privateValue;
    }
    /// <summary>
    /// Sets the value.
    /// </summary>
    /// <value>The value.</value>
    public void SetValue(ushort value)
    {
        privateValue = value;
    }

    /// <summary>
    /// Gets the value as a boxed object.
    /// </summary>
    /// <returns>The boxed value.</returns>
    public override object GetBoxedValue()
    {
        // Boxes a ushort, so callers unboxing it must cast to ushort and not to int.
        return GetValue();
    }

    /// <summary>
    /// Sets the value from a boxed number.
    /// </summary>
    public override void SetBoxedValue(object value)
    {
        // Explicit casts are unchecked here, so out-of-range values wrap instead of throwing; for
        // example, int 65537 becomes 1 and short -1 becomes 65535. Float and double are truncated
        // toward zero. Only the final Convert.ToUInt16 fallback throws OverflowException on
        // out-of-range input, and it throws on null or non-convertible objects too.
        if (value is short)
            SetValue((ushort)(short)value);
        else if (value is int)
            SetValue((ushort)(int)value);
        else if (value is long)
            SetValue((ushort)(long)value);
        else if (value is uint)
            SetValue((ushort)(uint)value);
        else if (value is ulong)
            SetValue((ushort)(ulong)value);
        else if (value is float)
            SetValue((ushort)(float)value);
        else if (value is double)
            SetValue((ushort)(double)value);
        else
            SetValue(Convert.ToUInt16(value));
    }

    /// <summary>
    /// Creates a copy of this value.
    /// </summary>
    /// <returns>A copy of this value.</returns>
    public override ValueBase2 Clone()
    {
        UShortValue copy = new UShortValue();
        copy.SetValue(privateValue);
        // Keeps the original kind as well as the number, so the copy reports the same origin as
        // the source.
        copy.SetKind(GetOriginalKind());
        return copy;
    }

    /// <summary>
    /// Copies the value of another value, converting it to an unsigned 16-bit value.
    /// </summary>
    public override ValueBase2 CopyFrom(ValueBase2 token)
    {
        // The origin kind is taken before the switch, so it is set even when an unknown kind
        // throws below.
        this.SetKind(token.GetOriginalKind());

        // The switch dispatches on the current kind, not on the original one; every case casts
        // token to the matching wrapper type.
        switch (token.GetKind())
        {
            case 15:
                // Converts true to 1 and false to 0.
                SetValue((ushort)Convert.ToByte(((BooleanValue)token).GetEnabled()));
                break;
            case 12:
                SetValue((ushort)((ByteWrapper)token).GetValue());
                break;
            case 26:
                SetValue((ushort)((ExtensionCodeHolder)token).GetCode());
                break;
            case 1:
                SetValue((ushort)((IntegerValue)token).GetValue());
                break;
            case 17:
                SetValue((ushort)((SByteVariant)token).GetValue());
                break;
            case 16:
                SetValue(((UShortValue)token).GetValue());
                break;
            case 3:
                SetValue((ushort)((UnsignedIntVariant)token).GetValue());
                break;
            case 13:
                SetValue((ushort)((LongValue)token).GetValue());
                break;
            case 14:
                SetValue((ushort)((UInt64Variant)token).GetValue());
                break;
            case 19:
                // Enum and angle values go through Convert, so they throw on overflow instead of
                // wrapping like the casts in the other cases.
                SetValue(Convert.ToUInt16(((EnumHolder)token).GetEnumValue()));
                break;
            case 7:
                SetValue(Convert.ToUInt16(((AngleOption)token).GetAngle()));
                break;
            case 0:
                // Narrows to int first and then wraps into 16 bits.
                SetValue((ushort)(int)((NativeIntValue)token).GetValue());
                break;
            case 20:
                SetValue((ushort)(uint)((UnsignedPointerValue)token).GetValue());
                break;
            case 22:
                SetValue((ushort)((FloatOption)token).Value());
                break;
            case 8:
                SetValue((ushort)((DoubleVariant)token).GetValue());
                break;
            default:
                // Kinds with no case, for example string-like kinds, are rejected rather than
                // zeroed.
                throw new ArgumentOutOfRangeException();
        }

        return this;
    }
}

/*
 * A boolean member of the ValueBase2 family, registered as kind 15 through the base constructor.
 * It keeps one flag and exposes it both typed and boxed. It can take its value from its own kind
 * or from twelve other kinds, each read through its own class and passed to Convert.ToBoolean.
 */
using System;

internal sealed class BooleanValue : ValueBase2
{
    private bool enabled;

    public BooleanValue()
        : base(15)
    {
    }

    public bool GetEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public override object GetValue()
    {
        return GetEnabled();
    }

    /// <summary>
    /// Convert.ToBoolean turns null into false, non-zero numbers into true and "True"/"False"
    /// strings into their value; any other string throws FormatException.
    /// </summary>
    public override void SetValue(object value)
    {
        SetEnabled(Convert.ToBoolean(value));
    }

    public override ValueBase2 CopyFrom(ValueBase2 other)
    {
        // The tag is copied before the kind is checked, so an unsupported kind throws
        // ArgumentOutOfRangeException after the tag has already been replaced.
        SetTag(other.GetTag());
        switch (other.GetKind())
        {
            case 15:
                SetEnabled(((BooleanValue)other).GetEnabled());
                break;
            // Each cast must match its kind number; a numeric value of 0 gives false and 5 gives
            // true.
            case 1:
                SetEnabled(Convert.ToBoolean(((IntegerValue)other).GetValue()));
                break;
            case 13:
                SetEnabled(Convert.ToBoolean(((LongValue)other).GetValue()));
                break;
            case 26:
                SetEnabled(Convert.ToBoolean(((ExtensionCodeHolder)other).GetValue()));
                break;
            case 3:
                SetEnabled(Convert.ToBoolean(((UnsignedIntVariant)other).GetValue()));
                break;
            case 14:
                SetEnabled(Convert.ToBoolean(((UInt64Variant)other).GetValue()));
                break;
            case 16:
                SetEnabled(Convert.ToBoolean(((UShortValue)other).GetValue()));
                break;
            case 0:
                SetEnabled(Convert.ToBoolean((object)((NativeIntValue)other).GetValue()));
                break;
            case 20:
                SetEnabled(Convert.ToBoolean((object)((UnsignedPointerValue)other).GetValue()));
                break;
            case 7:
                SetEnabled(Convert.ToBoolean(((AngleOption)other).GetValue()));
                break;
            case 17:
                SetEnabled(Convert.ToBoolean(((SByteVariant)other).GetValue()));
                break;
            case 12:
                SetEnabled(Convert.ToBoolean(((ByteWrapper)other).GetValue()));
                break;
            case 19:
                SetEnabled(Convert.ToBoolean((object)((EnumHolder)other).GetValue()));
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        return this;
    }

    /// <summary>
    /// The copy carries the same flag and tag but is a separate instance, so a later SetEnabled on
    /// either one leaves the other unchanged.
    /// </summary>
    public override ValueBase2 Clone()
    {
        BooleanValue copy = new BooleanValue();
        copy.SetEnabled(enabled);
        copy.SetTag(GetTag());
        return copy;
    }
}

/*
 * Holds a signed byte as one kind of ValueBase2 and converts into it from boxed numbers or from
 * other value kinds. SetObjectValue narrows CLR numeric types, while CopyFrom reads a source by
 * switching on its numeric kind code and unwrapping the matching class. Some paths go through
 * Convert.ToSByte, which checks the range and throws on overflow. Other paths use plain casts,
 * which wrap silently. Clone and CopyFrom both carry the attribute set across with the value.
 */
using System;

internal sealed class SByteVariant : ValueBase2
{
    private sbyte value;
    /// <summary>
    /// Registers kind code 17, the same code CopyFrom matches when its source is another
    /// SByteVariant.
    /// </summary>
    public SByteVariant() : base(17)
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

    [System.Runtime.CompilerServices.SpecialName]
    public override object GetObjectValue()
    {
        return GetValue();
    }

    /// <summary>
    /// Boxed numeric types are narrowed by explicit casts, which under the default unchecked
    /// context keep only the low eight bits, so a boxed int 200 becomes -56. A boxed sbyte, or any
    /// other object, falls through to Convert.ToSByte, which range-checks and returns 0 for null.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetObjectValue(object newValue)
    {
        if (newValue is byte)
        {
            SetValue((sbyte)(byte)newValue);
            return;
        }

        if (newValue is short)
        {
            SetValue((sbyte)(short)newValue);
            return;
        }

        if (newValue is global::System.Int32)
        {
            SetValue((sbyte)(int)newValue);
            return;
        }

        if (newValue is global::System.Int64)
        {
            SetValue((sbyte)(long)newValue);
            return;
        }

        if (newValue is ushort)
        {
            SetValue((sbyte)(ushort)newValue);
            return;
        }

        if (newValue is global::System.UInt32)
        {
            SetValue((sbyte)(uint)newValue);
            return;
        }

        if (newValue is ulong)
        {
            SetValue((sbyte)(ulong)newValue);
            return;
        }

        if (newValue is float)
        {
            SetValue((sbyte)(float)newValue);
            return;
        }

        if (newValue is double)
        {
            SetValue((sbyte)(double)newValue);
            return;
        }

        SetValue(global::System.Convert.ToSByte(newValue));
    }

    /// <summary>
    /// Builds a new instance carrying the same sbyte and whatever GetAttributes returns.
    /// </summary>
    public override ValueBase2 Clone()
    {
        SByteVariant copy = new SByteVariant();
        copy.SetValue(value);
        copy.SetAttributes(GetAttributes());
        return copy;
    }

    /// <summary>
    /// Attributes are taken from the source before its kind is examined, so for an unrecognised
    /// kind they are already copied when ArgumentOutOfRangeException is thrown.
    /// </summary>
    public override ValueBase2 CopyFrom(ValueBase2 source)
    {
        this.SetAttributes(source.GetAttributes());
        switch (source.GetKind())
        {
            // Kinds 15, 19 and 7 are read through Convert.ToSByte, which throws OverflowException
            // when out of range, and a boolean gives 1 or 0. Every other listed kind uses a plain
            // cast instead.
            case 15:
                SetValue(global::System.Convert.ToSByte(((BooleanValue)(object)source).GetEnabled()));
                break;
            case 17:
                SetValue(((SByteVariant)(object)source).GetValue());
                break;
            case 19:
                SetValue(global::System.Convert.ToSByte((object)((EnumHolder)(object)source).GetEnumValue()));
                break;
            case 12:
                SetValue((sbyte)((ByteWrapper)(object)source).GetValue());
                break;
            case 26:
                SetValue((sbyte)((ExtensionCodeHolder)(object)source).GetCode());
                break;
            case 1:
                SetValue((sbyte)((IntegerValue)(object)source).GetValue());
                break;
            case 16:
                SetValue((sbyte)((UShortValue)(object)source).GetValue());
                break;
            case 3:
                SetValue((sbyte)((UnsignedIntVariant)(object)source).GetValue());
                break;
            case 13:
                SetValue((sbyte)((LongValue)(object)source).GetValue());
                break;
            case 14:
                SetValue((sbyte)((UInt64Variant)(object)source).GetValue());
                break;
            case 7:
                SetValue(global::System.Convert.ToSByte(((AngleOption)(object)source).GetAngle()));
                break;
            case 0:
                SetValue((sbyte)(int)((NativeIntValue)(object)source).GetValue());
                break;
            case 22:
                SetValue((sbyte)((FloatOption)(object)source).Value());
                break;
            case 8:
                SetValue((sbyte)((DoubleVariant)(object)source).GetValue());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        return this;
    }
}

/*
 * A variant of kind 22 that stores a single float, read and written as an object through Value3
 * and Value2. AssignFrom copies flags and converts values from twelve listed kinds, its own
 * included, into a float.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class LongRef : VariantBase
{
    private float value;

    public LongRef() : base(22)
    {
    }

    public float GetValue()
    {
        return value;
    }

    public void SetValue(float c)
    {
        value = c;
    }

    [SpecialName]
    public override object Value3()
    {
        return GetValue();
    }

    [SpecialName]
    public override void Value2(object c)
    {
        // Convert.ToSingle accepts numbers and numeric strings and throws for objects it cannot
        // convert.
        SetValue(Convert.ToSingle(c));
    }

    public override VariantBase Clone()
    {
        // The clone copies both the value and the flags, and its kind 22 comes from the
        // constructor.
        LongRef clone = new LongRef();
        clone.SetValue(value);
        clone.SetFlags(GetFlags());
        return clone;
    }

    public override VariantBase AssignFrom(VariantBase c)
    {
        // Flags are copied before the kind check, so an unsupported kind still overwrites this
        // object's flags before the ArgumentOutOfRangeException is thrown.
        SetFlags(c.GetFlags());
        switch (c.GetKind())
        {
            // Each case casts c to the class expected for that kind code, so a value whose class
            // does not match its code fails the cast.
            case 22:
                SetValue(((LongRef)c).GetValue());
                break;
            case 12:
                SetValue((float)((CellIndex)c).GetValue());
                break;
            case 26:
                SetValue((float)((Int16Value)c).GetValue());
                break;
            case 1:
                SetValue((float)((ByteFlag)c).GetValue());
                break;
            case 13:
                SetValue((float)((ByteCount)c).GetValue());
                break;
            case 17:
                SetValue((float)((ColorIndex)c).GetValue());
                break;
            case 16:
                SetValue((float)((UInt16Variant)c).GetWord());
                break;
            case 3:
                SetValue((float)((LongValue)c).Number());
                break;
            case 14:
                SetValue((float)((LongCount)c).GetValue());
                break;
            case 8:
                SetValue((float)((ShortRef)c).GetValue());
                break;
            case 19:
                SetValue(Convert.ToSingle(((EnumHolder)c).GetEnumValue()));
                break;
            case 7:
                SetValue((float)((NintHolder)c).GetValue());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}

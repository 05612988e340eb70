/*
 * Holds a single-precision value behind the ValueBase2 contract and passes type code 22 to the
 * base. CopyFrom reads the other value's type code and casts it to the matching concrete class
 * before converting, so each code in the switch must match the class it is cast to. The value
 * accessors, the object-based accessors and Clone all work on the same private field.
 */
using System;

internal sealed class FloatOption : ValueBase2
{
    private float value;

    public FloatOption() : base(22)
    {
    }

    public float Value()
    {
        return value;
    }

    public void Value(float newValue)
    {
        value = newValue;
    }

    public override object GetValueObject()
    {
        return Value();
    }

    public override void SetValueObject(object newValue)
    {
        Value(Convert.ToSingle(newValue));
    }

    /// <summary>
    /// The copy receives both the float and the result of this instance's jgf, which it stores
    /// through dgb.
    /// </summary>
    public override ValueBase2 Clone()
    {
        FloatOption copy = new FloatOption();
        copy.Value(value);
        copy.dgb(jgf());
        return copy;
    }

    public override ValueBase2 CopyFrom(ValueBase2 other)
    {
        // The dgb state is copied before the switch, so it is already taken from the source even
        // when the switch then throws for an unknown code.
        dgb(other.jgf());
        switch (other.dgb())
        {
            case 22:
                Value(((FloatOption)other).Value());
                break;
            case 12:
                Value((float)((ByteWrapper)other).GetValue());
                break;
            case 26:
                Value((float)((ExtensionCodeHolder)other).eke());
                break;
            case 1:
                Value((float)((IntegerValue)other).GetValue());
                break;
            case 13:
                // For integer sources, the float cast rounds to the nearest representable value:
                // 16777217 becomes 16777216.
                Value((float)((LongValue)other).GetValue());
                break;
            case 17:
                Value((float)((SByteVariant)other).GetValue());
                break;
            case 16:
                Value((float)((UShortValue)other).GetValue());
                break;
            case 3:
                Value((float)((UnsignedIntVariant)other).GetValue());
                break;
            case 14:
                Value((float)((UInt64Variant)other).GetValue());
                break;
            case 8:
                Value((float)((DoubleVariant)other).fws());
                break;
            case 19:
                // The result goes through Convert.ToSingle on the boxed object rather than a cast,
                // so a value that cannot be converted throws at run time.
                Value(Convert.ToSingle((object)((EnumHolder)other).buj()));
                break;
            case 7:
                Value((float)((AngleOption)other).gyv());
                break;
            default:
                // Any type code not listed above, including this class's own code under another
                // class, ends here.
                throw new ArgumentOutOfRangeException();
        }

        return this;
    }
}

using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;

/// <summary>
/// A holder for an int value. Kind code 1 is the value that CopyFrom checks to treat another holder
/// as an IntegerValue.
/// </summary>
internal sealed class IntegerValue : ValueBase2
{
    private int value;

    public IntegerValue() : base(1)
    {
    }

    public IntegerValue(int a) : this()
    {
        SetValue(a);
    }

    public int GetValue()
    {
        return value;
    }

    public void SetValue(int a)
    {
        value = a;
    }

    [SpecialName]
    public override object ObjectValue()
    {
        return GetValue();
    }

    /// <summary>
    /// Converts a boxed number into an int. The explicit casts truncate and wrap, so they never
    /// throw. For example, 3.9 becomes 3, and a long of 4294967297 becomes 1.
    /// </summary>
    [SpecialName]
    public override void ObjectValue(object a)
    {
        int a_;

        switch (a)
        {
            case ushort a_2:
                a_ = a_2;
                break;

            case uint a_1:
                a_ = (int)a_1;
                break;

            case long a_3:
                a_ = (int)a_3;
                break;

            case ulong a_4:
                a_ = (int)a_4;
                break;

            case float a_5:
                a_ = (int)a_5;
                break;

            case double a_6:
                a_ = (int)a_6;
                break;

            // Any other type goes through Convert.ToInt32. It throws on null-free values it cannot
            // convert and on values out of range. Unlike the casts above, it rounds, so a decimal
            // 2.5 becomes 2.
            default:
                a_ = Convert.ToInt32(a);
                break;
        }

        SetValue(a_);
    }

    /// <summary>
    /// The copy takes both the number and the value passed through dgb and jgf, so the clone
    /// matches this instance in both.
    /// </summary>
    public override ValueBase2 Clone()
    {
        IntegerValue a = new IntegerValue();
        a.SetValue(value);
        a.dgb(jgf());

        return a;
    }

    /// <summary>
    /// Takes over the source's jgf value first, then converts its number according to the source's
    /// kind code.
    /// </summary>
    public override ValueBase2 CopyFrom(ValueBase2 a)
    {
        dgb(a.jgf());
        int a_;

        switch (a.dgb())
        {
            // A boolean becomes 1 or 0.
            case 15:
                a_ = Convert.ToByte(((BooleanValue)(object)a).GetEnabled());
                break;

            case 12:
                a_ = ((ByteWrapper)(object)a).GetValue();
                break;

            case 26:
                a_ = ((ExtensionCodeHolder)(object)a).eke();
                break;

            case 1:
                a_ = ((IntegerValue)(object)a).GetValue();
                break;

            case 17:
                a_ = ((SByteVariant)(object)a).GetValue();
                break;

            case 16:
                a_ = ((UShortValue)(object)a).GetValue();
                break;

            // Convert.ToInt32 throws OverflowException for a long outside the int range, unlike
            // the unchecked casts used for the unsigned and floating kinds below.
            case 13:
                a_ = Convert.ToInt32(((LongValue)(object)a).GetValue());
                break;

            case 19:
                a_ = Convert.ToInt32(((EnumHolder)(object)a).buj());
                break;

            case 7:
                a_ = Convert.ToInt32(((AngleOption)(object)a).gyv());
                break;

            case 0:
                a_ = (int)((NativeIntValue)(object)a).GetValue();
                break;

            case 20:
                a_ = (int)((UnsignedPointerValue)(object)a).GetValue();
                break;

            case 22:
                a_ = (int)((FloatOption)(object)a).Value();
                break;

            case 8:
                a_ = (int)((DoubleVariant)(object)a).fws();
                break;

            case 14:
                a_ = (int)((UInt64Variant)(object)a).GetValue();
                break;

            case 3:
                a_ = (int)((UnsignedIntVariant)(object)a).GetValue();
                break;

            // Any kind code without a case here is rejected.
            default:
                throw new ArgumentOutOfRangeException();
        }

        SetValue(a_);

        return this;
    }
}

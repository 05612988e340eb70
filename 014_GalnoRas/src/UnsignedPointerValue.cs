using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;

/// <summary>
/// A holder for a nuint value. Kind code 20 is the value that CopyFrom checks to treat another
/// holder as an UnsignedPointerValue.
/// </summary>
internal sealed class UnsignedPointerValue : ValueBase2
{
    private nuint value;

    public UnsignedPointerValue() : base(20)
    {
    }

    public nuint GetValue()
    {
        return value;
    }

    public void SetValue(nuint a)
    {
        value = a;
    }

    public override ValueBase2 Clone()
    {
        UnsignedPointerValue a = new UnsignedPointerValue();
        a.SetValue(value);
        a.dgb(jgf());
        return a;
    }

    [SpecialName]
    public override object ObjectValue()
    {
        return GetValue();
    }

    /// <summary>
    /// Takes only a boxed UIntPtr. Any other boxed type throws InvalidCastException.
    /// </summary>
    [SpecialName]
    public override void ObjectValue(object a)
    {
        SetValue((UIntPtr)a);
    }

    /// <summary>
    /// Takes over the source's jgf value, then converts its number according to the source's kind
    /// code.
    /// </summary>
    public override ValueBase2 CopyFrom(ValueBase2 a)
    {
        dgb(a.jgf());
        switch (a.dgb())
        {
            case 20:
                SetValue(((UnsignedPointerValue)(object)a).GetValue());
                break;

            case 12:
                SetValue((uint)((ByteWrapper)(object)a).GetValue());
                break;

            // A negative int is widened through ulong. In a 64-bit process, -1 becomes
            // 18446744073709551615.
            case 1:
                SetValue((UIntPtr)(ulong)((IntegerValue)(object)a).GetValue());
                break;

            case 16:
                SetValue((uint)((UShortValue)(object)a).GetValue());
                break;

            case 3:
                SetValue((UIntPtr)((UnsignedIntVariant)(object)a).GetValue());
                break;

            case 13:
                SetValue((UIntPtr)(ulong)((LongValue)(object)a).GetValue());
                break;

            // In a 32-bit process, a ulong above uint.MaxValue throws OverflowException in the
            // UIntPtr conversion.
            case 14:
                SetValue((UIntPtr)((UInt64Variant)(object)a).GetValue());
                break;

            case 7:
                SetValue((nuint)((AngleOption)(object)a).gyv());
                break;

            case 22:
                SetValue((UIntPtr)(ulong)((FloatOption)(object)a).Value());
                break;

            // A negative enum value throws OverflowException in ToUInt64.
            case 19:
                SetValue(new UIntPtr(Convert.ToUInt64(((EnumHolder)(object)a).buj())));
                break;

            case 8:
                SetValue((UIntPtr)(ulong)((DoubleVariant)(object)a).fws());
                break;

            // Unlike IntegerValue, this method has no case for kind codes 15, 26, 17 or 0, so
            // those codes throw here.
            default:
                throw new ArgumentOutOfRangeException();
        }

        return this;
    }
}

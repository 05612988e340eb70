/*
 * Wraps a 16-bit unsigned value as a ValueBase whose base is built with 16, the same number as
 * CopyFrom's case for another UShortValue. Values enter through the object setter or CopyFrom,
 * both of which narrow their input to ushort. Clone copies the value together with the base state
 * exchanged through mzk and byl.
 */
using System;

internal class UShortValue : ValueBase
{
    private ushort value;

    public UShortValue()
      : base(16)
    {
    }

    public ushort GetValue()
    {
        return this.value;
    }

    public void SetValue(ushort value)
    {
        this.value = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object Value()
    {
        return (object)this.GetValue();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void Value(object value)
    {
        // The listed numeric types use a cast that, in the default unchecked context, wraps or
        // truncates: int 70000 becomes 4464, -1 becomes 65535 and 3.9 becomes 3. Everything else,
        // a boxed ushort included, goes through Convert.ToUInt16, which throws on out-of-range
        // values and returns 0 for null.
        if (value is short)
            this.SetValue((ushort)(short)value);
        else if (value is int)
            this.SetValue((ushort)(int)value);
        else if (value is long)
            this.SetValue((ushort)(long)value);
        else if (value is uint)
            this.SetValue((ushort)(uint)value);
        else if (value is ulong)
            this.SetValue((ushort)(ulong)value);
        else if (value is float)
            this.SetValue((ushort)(float)value);
        else if (value is double)
            this.SetValue((ushort)(double)value);
        else
            this.SetValue(Convert.ToUInt16(value));
    }

    public override ValueBase Clone()
    {
        UShortValue copy = new UShortValue();
        copy.SetValue(this.value);
        // Copies the base state too, so the clone carries more than the number.
        copy.byl(this.mzk());
        return (ValueBase)copy;
    }

    public override ValueBase CopyFrom(ValueBase obj)
    {
        // The base state is taken from the source before conversion, so it changes even when the
        // switch throws.
        this.byl(obj.mzk());
        switch (obj.byl())
        {
            case 0:
                this.SetValue((ushort)(int)(IntPtr)((IntPtrValue)obj).GetNativeValue());
                break;
            case 1:
                this.SetValue((ushort)((Int32Value)obj).Value());
                break;
            case 3:
                this.SetValue((ushort)((BranchTarget)obj).gbt());
                break;
            case 7:
                this.SetValue(Convert.ToUInt16(((ValueNode)obj).ReadValue()));
                break;
            case 8:
                this.SetValue((ushort)((DoubleValueNode)obj).NumberValue());
                break;
            case 12:
                this.SetValue((ushort)((ByteValue)obj).Value2());
                break;
            case 13:
                this.SetValue((ushort)((LongVariant)obj).GetLong());
                break;
            case 14:
                this.SetValue((ushort)((ByteArrayVariant)obj).gbj());
                break;
            case 15:
                // This kind passes through byte first, so values above 255 throw rather than fit
                // in a ushort.
                this.SetValue((ushort)Convert.ToByte(((ByteVariant)obj).eyb()));
                break;
            case 16:
                this.SetValue(((UShortValue)obj).GetValue());
                break;
            case 17:
                this.SetValue((ushort)((SByteValue)obj).ReadValue());
                break;
            case 19:
                this.SetValue(Convert.ToUInt16((object)((EnumSetting)obj).abi()));
                break;
            case 20:
                this.SetValue((ushort)(uint)(UIntPtr)((IdValue)obj).Id());
                break;
            case 22:
                this.SetValue((ushort)((DecimsytaFennt)obj).ecr());
                break;
            case 26:
                this.SetValue((ushort)((SizedValue)obj).dyk());
                break;
            // Unlisted kinds throw ArgumentOutOfRangeException; the method returns this so calls
            // can chain.
            default:
                throw new ArgumentOutOfRangeException();
        }
        return (ValueBase)this;
    }
}

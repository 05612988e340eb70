/*
 * Variant holding a native-sized integer (IntPtr) under type code 0. Clone copies the value and
 * the agxa value. AssignFrom converts another variant by switching on its agwz kind code, casting
 * it to the concrete type for that code and widening its value into an IntPtr.
 */
using ptr = System.IntPtr;
using System;

internal sealed class NativeIntValue : VariantBase
{
    private ptr value;

    public NativeIntValue()
        : base(0)
    {
    }

    public ptr Value()
    {
        return this.value;
    }
    public void Value(ptr newValue)
    {
        this.value = newValue;
    }
    public override VariantBase Clone()
    {
        NativeIntValue copy = new NativeIntValue();
        copy.Value(this.value);
        // Copies agxa into the clone through agxb as well.
        copy.agxb(this.agxa());
        return copy;
    }

    public override object Value3()
    {
        return this.Value();
    }

    public override void Value2(object newValue)
    {
        // Unboxing throws InvalidCastException when newValue is not a boxed IntPtr, and
        // NullReferenceException when it is null.
        this.Value((ptr)newValue);
    }

    public override VariantBase AssignFrom(VariantBase other)
    {
        // Runs before the kind check, so agxb has already been taken from other even when the
        // switch then throws.
        this.agxb(other.agxa());
        int kind = other.agwz();
        // Each case assumes other is the concrete type for its code; a mismatch throws
        // InvalidCastException.
        switch (kind)
        {
            case 0:
                this.Value(((NativeIntValue)other).Value());
                break;

            case 12:
                this.Value(new ptr((int)((CellIndex)other).bcos()));
                break;

            case 26:
                this.Value(new ptr((int)((Int16Value)other).GetValue()));
                break;

            case 1:
                this.Value(new ptr((int)((ByteFlag)other).aqws()));
                break;

            case 17:
                this.Value(new ptr((int)((ColorIndex)other).bmyh()));
                break;

            case 16:
                this.Value(new ptr((int)((UInt16Variant)other).GetWord()));
                break;

            case 3:
                // The long constructor throws OverflowException in a 32-bit process when the value
                // does not fit.
                this.Value(new ptr((long)((LongValue)other).avjn()));
                break;

            case 13:
                this.Value(new ptr(((ByteCount)other).bjut()));
                break;

            case 14:
                this.Value(new ptr((long)((LongCount)other).butu()));
                break;

            case 7:
                this.Value((ptr)((NintHolder)other).aeqv());
                break;

            case 22:
                this.Value(new ptr((long)((LongRef)other).azar()));
                break;

            case 19:
                // Convert.ToInt64 widens whatever kxm returns before it is passed to the 64-bit
                // constructor.
                this.Value(new ptr(Convert.ToInt64(((EnumHolder)other).kxm())));
                break;

            case 8:
                this.Value(new ptr((long)((ShortRef)other).anoo()));
                break;

            case 21:
                {
                    MethodPointerValue pointer = (MethodPointerValue)other;
                    // A function pointer is stored as is, with no conversion.
                    this.Value(pointer.GetFunctionPointer());
                    break;
                }

            default:
                // Any unlisted kind code throws.
                throw new ArgumentOutOfRangeException();
        }

        // Returns this, so the call can be chained.
        return this;
    }
}

/*
 * Wraps a pointer-sized unsigned id as a value with type code 20. Clone and CopyFrom both carry
 * over the mzk value through byl before setting the id. CopyFrom converts the id from other value
 * kinds according to their type code.
 */
using System;

internal sealed class IdValue : ValueBase
{
    private UIntPtr id;

    public IdValue() : base(20)
    {
    }

    public UIntPtr Id()
    {
        return id;
    }

    public void Id(UIntPtr value)
    {
        id = value;
    }

    public override ValueBase Clone()
    {
        IdValue copy = new IdValue();
        copy.Id(id);
        copy.byl(mzk());
        return copy;
    }

    public override object Value
    {
        get { return Id(); }
        // Unboxing needs the object to be a boxed UIntPtr. Any other type, even a boxed uint,
        // throws InvalidCastException.
        set { Id((UIntPtr)value); }
    }

    public override ValueBase CopyFrom(ValueBase source)
    {
        this.byl(source.mzk());
        // Dispatches on the source's type code. Each case casts the source to its kind and widens
        // its number to UIntPtr.
        switch (source.byl())
        {
            case 20:
                Id(((IdValue)source).Id());
                break;
            case 12:
                Id((UIntPtr)(uint)((ByteValue)source).Value2());
                break;
            case 1:
                // A negative Int32 is sign-extended when cast to ulong, so -1 becomes a value with
                // every bit set.
                Id((UIntPtr)(ulong)((Int32Value)source).Value());
                break;
            case 16:
                Id((UIntPtr)(uint)((UShortValue)source).GetValue());
                break;
            case 3:
                Id((UIntPtr)((BranchTarget)source).gbt());
                break;
            case 13:
                Id((UIntPtr)(ulong)((LongVariant)source).GetLong());
                break;
            case 14:
                Id((UIntPtr)((ByteArrayVariant)source).gbj());
                break;
            case 7:
                Id((UIntPtr)((ValueNode)source).ReadValue());
                break;
            case 22:
                Id((UIntPtr)(ulong)((DecimsytaFennt)source).ecr());
                break;
            case 19:
                Id(new UIntPtr(Convert.ToUInt64((object)((EnumSetting)source).abi())));
                break;
            case 8:
                Id((UIntPtr)(ulong)((DoubleValueNode)source).NumberValue());
                break;
            default:
                // Kinds not listed here throw, but only after the byl value has already been
                // copied from the source.
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}

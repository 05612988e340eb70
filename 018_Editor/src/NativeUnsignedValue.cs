/*
 * Wraps a UIntPtr as ValueWrapper type code 7. Clone copies both the value and the value type.
 * Merge overwrites this wrapper from another one, choosing the conversion by the source's type
 * code, and throws ArgumentOutOfRangeException for any code not listed.
 */
#nullable disable
using System;

internal sealed class NativeUnsignedValue : ValueWrapper
{
    private UIntPtr value;

    public NativeUnsignedValue()
      : base((byte) 7)
    {
    }

    public UIntPtr Value() => this.value;

    public void Value(UIntPtr value) => this.value = value;

    public override ValueWrapper Clone()
    {
      NativeUnsignedValue copy = new NativeUnsignedValue();
      copy.Value(this.value);
      copy.SetValueType(this.GetValueType());
      return (ValueWrapper) copy;
    }

    public override object GetValue5() => (object) this.Value();

    public override void SetValue2(object value) => this.Value((UIntPtr) value);

    public override ValueWrapper Merge(ValueWrapper value)
    {
      // The value type is copied before the conversion, so it has already changed if a conversion
      // below throws.
      this.SetValueType(value.GetValueType());
      switch (value.GetTypeCode())
      {
        case 1:
          // A negative int wraps through ulong, so -1 becomes ulong.MaxValue. In a 32-bit process,
          // the UIntPtr conversion from a ulong above uint.MaxValue throws OverflowException.
          this.Value((UIntPtr) (ulong) ((IntValue) value).GetValue2());
          break;
        case 7:
          this.Value(((NativeUnsignedValue) value).Value());
          break;
        case 8:
          this.Value((UIntPtr) ((ObjectValue) value).GetStoredValue());
          break;
        case 9:
          this.Value((UIntPtr) ((ULongValue) value).GetUnsignedValue());
          break;
        case 10:
          this.Value((UIntPtr) (uint) ((ByteValue) value).GetByteValue());
          break;
        case 13:
          this.Value(new UIntPtr(Convert.ToUInt64((object) ((EnumPropertyValue) value).GetEnumValue())));
          break;
        case 17:
          this.Value((UIntPtr) (uint) ((UShortValue) value).GetValue3());
          break;
        case 19:
          // Float and double values are truncated toward zero, so 3.9 becomes 3.
          this.Value((UIntPtr) (ulong) ((FloatValue) value).Value());
          break;
        case 20:
          this.Value((UIntPtr) (ulong) ((DoubleValue) value).GetNumber());
          break;
        case 23:
          this.Value((UIntPtr) ((UnsignedValue) value).GetValue4());
          break;
        case 26:
          this.Value((UIntPtr) (ulong) ((LongValue) value).GetLongValue());
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }
      return this;
    }
}

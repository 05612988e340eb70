/*
 * Stores one byte behind the ValueBase interface and fills it from boxed numbers or from other
 * ValueBase kinds, which are told apart by an integer type code. SetBoxedValue tests the boxed
 * runtime type in a fixed order and narrows it with a cast. ConvertFrom first copies the source's
 * value type, then switches on the source's GetTypeCode to pick the matching getter. Clone and
 * ConvertFrom both carry the value type over together with the byte.
 */
using System;

namespace GalnoRas.Merger
{
    class DecimalValue : ValueBase
    {
        private byte value;

        public byte Value()
        {
            return this.value;
        }

        public void Value(byte value)
        {
            this.value = value;
        }

        public override ValueBase Clone()
        {
            DecimalValue copy = new DecimalValue();
            copy.Value(this.value);
            copy.SetValueType(this.GetValueType());
            return copy;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override object GetBoxedValue()
        {
            return Value();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override void SetBoxedValue(object value)
        {
            // The explicit casts narrow the value, so in an unchecked context an int of 300 is
            // stored as 44 (300 - 256) instead of failing, and float or double values lose their
            // fraction, 12.9 giving 12.
            if (value is short)
            {
                Value((byte)(short)value);
            }
            else if (value is int)
            {
                Value((byte)(int)value);
            }
            else if (value is long)
            {
                Value((byte)(long)value);
            }
            else if (value is ushort)
            {
                Value((byte)(ushort)value);
            }
            else if (value is uint)
            {
                Value((byte)(uint)value);
            }
            else if (value is ulong)
            {
                Value((byte)(ulong)value);
            }
            else if (value is float)
            {
                Value((byte)(float)value);
            }
            else if (value is double)
            {
                Value((byte)(double)value);
            }
            else
            {
                // All other types, such as byte, decimal or string, go through Convert.ToByte,
                // which throws OverflowException on out-of-range numbers instead of wrapping, and
                // returns 0 for null.
                Value(System.Convert.ToByte(value));
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override int GetTypeCode()
        {
            // This code identifies the class to ConvertFrom, whose case 20 copies directly from
            // another DecimalValue.
            return 20;
        }

        public override ValueBase ConvertFrom(ValueBase other)
        {
            // The value type is copied before the switch, so it has already changed when an
            // unknown code throws below.
            this.SetValueType(other.GetValueType());
            switch (other.GetTypeCode())
            {
                // Each case casts other to the class tied to its code, so a code that does not
                // match the object's class throws InvalidCastException.
                case 18:
                    Value(Convert.ToByte(((BooleanValue)other).GetFlag()));
                    break;
                case 20:
                    Value(((DecimalValue)other).Value());
                    break;
                case 22:
                    Value((byte)((ShortVariant)other).GetShortValue());
                    break;
                case 17:
                    Value((byte)((ShortValue)other).GetValue());
                    break;
                case 23:
                    Value((byte)((Int64Variant)other).Value());
                    break;
                case 3:
                    Value((byte)((SByteVariant)other).GetValue());
                    break;
                case 16:
                    // Unlike the cast cases, enum and object contents pass through Convert.ToByte,
                    // so out-of-range values throw rather than wrap.
                    Value(Convert.ToByte(((EnumValue)other).GetEnum()));
                    break;
                case 1:
                    Value((byte)((NumericValue)other).GetValue());
                    break;
                case 0:
                    Value((byte)((FloatValue)other).Value());
                    break;
                case 21:
                    // The pointer is narrowed to int first and then to byte.
                    Value((byte)(int)((IntPtrVariant)other).Pointer());
                    break;
                case 9:
                    Value((byte)(uint)((UIntPtrValue)other).Value());
                    break;
                case 7:
                    Value((byte)((UShortVariant)other).GetUShortValue());
                    break;
                case 5:
                    Value((byte)((ByteValue)other).GetValue());
                    break;
                case 13:
                    Value((byte)((UInt64Value)other).GetValue());
                    break;
                case 14:
                    Value(Convert.ToByte(((ObjectValue)other).Content()));
                    break;
                default:
                    // Codes with no case, for example 2 or 4, throw ArgumentOutOfRangeException.
                    throw new System.ArgumentOutOfRangeException();
            }
            return this;
        }
    }
}

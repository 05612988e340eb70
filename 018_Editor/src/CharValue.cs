/*
 * Holds one char inside the ValueWrapper family and converts other wrapper kinds into it. Merge
 * reads the other wrapper's type code, casts the wrapper to the matching class and turns its
 * payload into a char, copying the value type first. Clone builds an independent copy, and
 * GetValue5 and SetValue2 expose the char as an object.
 */
using System;

internal sealed class CharValue : ValueWrapper
{
    private char m_ch;

    /// <summary>
    /// 12 is the same code that Merge's switch treats as CharValue.
    /// </summary>
    public CharValue()
        : base(12)
    {
    }

    public char Value()
    {
        return m_ch;
    }

    public void Value(char value)
    {
        m_ch = value;
    }

    public override object GetValue5()
    {
        return Value();
    }

    public override void SetValue2(object o)
    {
        // Convert.ToChar is range-checked: an int of 65601 throws OverflowException here, and a
        // string must have exactly one character.
        Value(Convert.ToChar(o));
    }

    #region Copiable
    public override ValueWrapper Merge(ValueWrapper other)
    {
        // The value type is copied before the switch, so an unsupported kind throws with the type
        // already changed and the char left unchanged.
        this.SetValueType(other.GetValueType());

        switch (other.GetTypeCode())
        {
            case 0: // BooleanValue
                {
                    BooleanValue flag = (BooleanValue)other;
                    this.Value(Convert.ToChar(flag.GetFlag()));
                    break;
                }
            case 1: // IntValue
                {
                    IntValue number = (IntValue)other;
                    // Numeric casts keep only the low 16 bits in an unchecked context: 65601
                    // (0x10041) becomes 0x41.
                    this.Value((char)number.GetValue2());
                    break;
                }
            case 26: // LongValue
                {
                    LongValue number = (LongValue)other;
                    this.Value((char)number.GetLongValue());
                    break;
                }
            case 25: // ShortValue
                {
                    ShortValue number = (ShortValue)other;
                    this.Value((char)number.Value());
                    break;
                }
            case 23: // UnsignedValue
                {
                    UnsignedValue number = (UnsignedValue)other;
                    this.Value((char)number.GetValue4());
                    break;
                }
            case 9: // ULongValue
                {
                    ULongValue number = (ULongValue)other;
                    this.Value((char)number.GetUnsignedValue());
                    break;
                }
            case 17: // UShortValue
                {
                    UShortValue number = (UShortValue)other;
                    this.Value((char)number.GetValue3());
                    break;
                }
            case 15: // PointerValue
                {
                    PointerValue pointer = (PointerValue)other;
                    // The pointer is narrowed to int before the char cast, so only its low 16 bits
                    // survive.
                    this.Value((char)(int)pointer.Pointer());
                    break;
                }
            case 7: // NativeUnsignedValue
                {
                    NativeUnsignedValue pointer = (NativeUnsignedValue)other;
                    this.Value((char)(uint)pointer.Value());
                    break;
                }
            case 8: // ObjectValue
                {
                    ObjectValue stored = (ObjectValue)other;
                    // This branch uses Convert.ToChar on the stored object, so Convert's range and
                    // format rules apply instead of truncation.
                    this.Value(Convert.ToChar(stored.GetStoredValue()));
                    break;
                }
            case 3: // SByteValue
                {
                    SByteValue number = (SByteValue)other;
                    this.Value((char)number.Value());
                    break;
                }
            case 10: // ByteValue
                {
                    ByteValue number = (ByteValue)other;
                    this.Value((char)number.GetByteValue());
                    break;
                }
            case 12: // CharValue
                {
                    CharValue character = (CharValue)other;
                    this.Value(character.Value());
                    break;
                }
            case 13: // EnumPropertyValue
                {
                    EnumPropertyValue enumValue = (EnumPropertyValue)other;
                    this.Value(Convert.ToChar((object)enumValue.GetEnumValue()));
                    break;
                }
            default:
                // Any wrapper code not listed above is refused.
                throw new ArgumentOutOfRangeException();
        }

        // Returns this, so the call can be chained.
        return this;
    }

    public override ValueWrapper Clone()
    {
        // The copy is a fresh wrapper that receives the char and the value type; later changes to
        // either object do not reach the other.
        CharValue value = new CharValue();
        value.Value(this.m_ch);
        value.SetValueType(this.GetValueType());
        return value;
    }
    #endregion
}

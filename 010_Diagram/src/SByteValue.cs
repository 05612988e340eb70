/*
 * Property value of type code 17 holding one signed byte. SetValue3 narrows boxed numbers by
 * explicit cast and sends anything else through Convert.ToSByte. CopyFrom copies the jyr state,
 * then converts from the source according to its jyq() type code. Clone copies both the value and
 * the jyr state.
 */
using System;

internal sealed class SByteValue : PropertyValue
{
    private SByte value;

    public SByteValue() : base(17)
    {
    }

    public SByte ReadValue()
    {
        return value;
    }

    public void WriteValue(SByte e)
    {
        value = e;
    }

    override public Object GetValue5()
    {
        return ReadValue();
    }

    override public void SetValue3(Object e)
    {
        // These casts run unchecked, so integers keep their low 8 bits and floating values lose
        // their fraction: Int16 200 becomes -56, Int32 300 becomes 44 and 3.9 becomes 3. The
        // Convert.ToSByte fallback instead throws OverflowException outside -128..127 and rounds
        // fractions to even, so a Decimal 200 throws while an Int32 200 wraps.
        if (e is Byte)
        {
            WriteValue((SByte)(Byte)e);
        }
        else if (e is Int16)
        {
            WriteValue((SByte)(Int16)e);
        }
        else if (e is int)
        {
            WriteValue((SByte)(int)e);
        }
        else if (e is Int64)
        {
            WriteValue((SByte)(Int64)e);
        }
        else if (e is UInt16)
        {
            WriteValue((SByte)(UInt16)e);
        }
        else if (e is UInt32)
        {
            WriteValue((SByte)(UInt32)e);
        }
        else if (e is UInt64)
        {
            WriteValue((SByte)(UInt64)e);
        }
        else if (e is Single)
        {
            WriteValue((SByte)(Single)e);
        }
        else if (e is Double)
        {
            WriteValue((SByte)(Double)e);
        }
        else
        {
            WriteValue(Convert.ToSByte(e));
        }
    }

    public override PropertyValue Clone()
    {
        SByteValue e = new SByteValue();
        e.WriteValue(value);
        e.jys(jyr());
        return e;
    }

    public override PropertyValue CopyFrom(PropertyValue e)
    {
        // Runs before the switch, so an unsupported type code still leaves the jyr state copied
        // when ArgumentOutOfRangeException is thrown.
        jys(e.jyr());
        switch (e.jyq())
        {
            // Codes 15, 19 and 7 go through Convert.ToSByte and throw on out-of-range values;
            // every other listed code casts and wraps the same way SetValue3 does.
            case 15:
                {
                    WriteValue(Convert.ToSByte(((BooleanValue)e).GetValue2()));
                    break;
                }
            case 17:
                {
                    WriteValue(((SByteValue)e).ReadValue());
                    break;
                }
            case 19:
                {
                    WriteValue(Convert.ToSByte(((EnumValueHolder)e).doi()));
                    break;
                }
            case 12:
                {
                    WriteValue((SByte)((ShortField)e).scq());
                    break;
                }
            case 26:
                {
                    WriteValue((SByte)((ShortValueCell)e).Value);
                    break;
                }
            case 1:
                {
                    WriteValue((SByte)((IndexedEntry)e).nva());
                    break;
                }
            case 16:
                {
                    WriteValue((SByte)((UShortValue)e).GetValue());
                    break;
                }
            case 3:
                {
                    WriteValue((SByte)((RowValue)e).pqs());
                    break;
                }
            case 13:
                {
                    WriteValue((SByte)((IntegerValue)e).GetValue());
                    break;
                }
            case 14:
                {
                    WriteValue((SByte)((UInt64Value)e).GetRawValue2());
                    break;
                }
            case 7:
                {
                    WriteValue(Convert.ToSByte(((ObjectCarrier)e).GetPayload()));
                    break;
                }
            // The native value is narrowed to int first, then to SByte.
            case 0:
                {
                    WriteValue((SByte)(int)((NativeIntValue)e).Value);
                    break;
                }
            case 22:
                {
                    WriteValue((SByte)((DoubleField)e).qyu());
                    break;
                }
            case 8:
                {
                    WriteValue((SByte)((DoubleNode)e).GetValue3());
                    break;
                }
            default:
                {
                    throw new ArgumentOutOfRangeException();
                }
        }
        return this;
    }
}

/// <summary>
/// Holds a single boolean as mask 8 in the flag word passed to CellAccumulator, OR-ed into any
/// extra flags. IsNullable simply returns that stored value. SetValue, CompareTo2 and CompareValues
/// all order false below true. SetValue passes rxs its argument compared with the stored value:
/// with true stored it passes 0 for true and -1 for false, and with false stored it passes 1 and 0.
/// ReadFlag accepts only ValueKind5.Boolean and ReadBoolean only scalars; anything else goes to
/// rxt(). Values are cast to BoolValue, so other types throw.
/// </summary>
internal class BooleanType : CellAccumulator
{
    internal BooleanType(byte id, bool value)
        : base(id, value ? 8 : 0)
    {
    }

    internal BooleanType(byte id, bool value, int flags)
        : base(id, value ? flags | 8 : flags)
    {
    }

    protected BooleanType(byte id, BooleanType source)
        : base(id, (CellAccumulator)source)
    {
    }

    internal override CellAccumulator CreateWithFlags(byte id)
    {
        return new BooleanType(id, this);
    }

    public override ValueKind4 GetTypeCode()
    {
        return ValueKind4.Boolean;
    }

    public override FormulaValue2 GetValueType()
    {
        return BoolValue.Of(IsNullable());
    }

    public bool IsNullable()
    {
        return (rxe & 8) != 0;
    }

    public override bool ReadFlag(ValueKind5 kind, object value)
    {
        if (kind == ValueKind5.Boolean)
        {
            return SetValue((bool)value);
        }
        return rxt();
    }

    public override bool ReadBoolean(FormulaValue2 value)
    {
        if (value.IsScalar())
        {
            return SetValue(((BoolValue)value).IsTrue());
        }
        return rxt();
    }

    public override bool ReadBooleanAlt(FormulaValue2 value)
    {
        return SetValue(((BoolValue)value).IsTrue());
    }

    public override int CompareTo2(FormulaValue2 value)
    {
        if (((BoolValue)value).IsTrue())
        {
            return !IsNullable() ? 1 : 0;
        }
        if (!IsNullable())
        {
            return 0;
        }
        return -1;
    }

    public override int CompareValues(FormulaValue2 left, FormulaValue2 right)
    {
        if (((BoolValue)left).IsTrue())
        {
            return !((BoolValue)right).IsTrue() ? 1 : 0;
        }
        if (!((BoolValue)right).IsTrue())
        {
            return 0;
        }
        return -1;
    }

    public bool SetValue(bool value)
    {
        if (IsNullable())
        {
            if (value)
            {
                return rxs(0);
            }
            return rxs(-1);
        }
        if (value)
        {
            return rxs(1);
        }
        return rxs(0);
    }
}

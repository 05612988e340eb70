/*
 * An operand that holds an integer and is built with type code 6. Merge accepts only another
 * code-6 operand and takes both its value type and its value. Clone copies the value and value
 * type into a new instance.
 */
using System;

/// <summary>
/// Value that holds an integer argument.
/// </summary>
internal sealed class ArgumentOperand : ValueBase
{
    private int value;

    public ArgumentOperand() : base(6)
    {
    }

    public int Value
    {
        get { return value; }
        set { this.value = value; }
    }

    public override ValueWrapper Merge(ValueWrapper other)
    {
        // The value type is copied before the code check, so an operand rejected with
        // ArgumentOutOfRangeException still leaves its value type on this instance.
        SetValueType(other.GetValueType());
        if (other.GetTypeCode() == 6)
        {
            Value = ((ArgumentOperand)other).Value;
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }
        return this;
    }

    public override ValueWrapper Clone()
    {
        ArgumentOperand clone = new ArgumentOperand();
        clone.Value = value;
        clone.SetValueType(GetValueType());
        return clone;
    }
}

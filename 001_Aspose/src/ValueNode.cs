/*
 * Wraps one VariantBase value, and both AssignFrom and Clone copy that reference along with the
 * agxa() number.
 */
using System;

internal class ValueNode : IntegerValueBase
{
    private VariantBase value;

    public ValueNode() : base(2)
    {
    }

    public VariantBase Value()
    {
        return this.value;
    }

    public void Value(VariantBase width)
    {
        this.value = width;
    }

    public override VariantBase AssignFrom(VariantBase operand)
    {
        // agxb runs before the check, so an operand whose agwz() is not 2 has already changed this
        // node when ArgumentOutOfRangeException is thrown.
        this.agxb(operand.agxa());
        if (operand.agwz() == 2)
        {
            this.Value(((ValueNode)operand).Value());
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }
        return this;
    }

    public override VariantBase Clone()
    {
        ValueNode copy = new ValueNode();
        // The copy shares the held value by reference rather than cloning it.
        copy.Value(this.Value());
        copy.agxb(this.agxa());
        return copy;
    }
}

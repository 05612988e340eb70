/*
 * Holds one int tag value that can be copied from another IntegerTag or cloned, carrying the lmz
 * result across through hpy in both cases.
 */
using System;

internal sealed class IntegerTag : UnsupportedMemberBase
{
    private int value;

    public int GetValue()
    {
        return this.value;
    }

    public void SetValue(int A_0)
    {
        this.value = A_0;
    }

    public override ValueBase CopyFrom(ValueBase A_0)
    {
        // This runs before the kind check, so a rejected source still leaves its lmz result
        // applied here.
        base.hpy(A_0.lmz());
        if (A_0.hpy() == 13)
        {
            this.SetValue(((IntegerTag)A_0).GetValue());
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }
        return this;
    }

    public override ValueBase GetUnsupportedValue()
    {
        // The clone gets both the same integer and the same lmz result.
        IntegerTag copy = new IntegerTag();
        copy.SetValue(this.value);
        copy.hpy(this.lmz());
        return copy;
    }
}

/*
 * An option operand with a fixed name. ParseOption rejects any value that does not begin with one
 * of two accepted prefixes, and clears bnxi when the value starts with ')'. WriteOption passes
 * bnxi, together with FontDefaults.clkb, to the render context.
 */
using System;

sealed class FlagOption : OperandBase2
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetOptionName()
    {
        return StringTable5.Lookup(-844201318);
    }

    public override int ParseOption(string value)
    {
        if (!value.StartsWith(StringTable5.Lookup(-844758401)) && !value.StartsWith(StringTable5.Lookup(-844758521)))
        {
            throw new Error2(value.Substring(0,0));
        }

        if (value[0] == ')')
        {
            this.bnxi = false;
        }

        return 0;
    }
    public override void WriteOption(RenderContext2 visitor)
    {
        visitor.__n32d6d67932a436da7a7439aa(FontDefaults.clkb, this.bnxi);
    }

    public override string ToString()
    {
        string baseStr = ValueBase3.bmms + GetOptionName();

        return base.__n84bb310bac4452fc0737d071(baseStr);
    }

}

/*
 * Operand that parses an integer index from a bracketed argument, emits it as font metrics and
 * prints it back as text.
 */
using System;

internal sealed class IndexedOperator : OperandBase2
{
    private int index = -1;

    public override string GetOpName()
    {
        return StringTable5.Lookup(-844201331);
    }


    public int GetIndex() => index;

    public void SetIndex(int value)
    {
        index = value;
    }
    
    
    public override int ParseOperand(string destObjectArgument)
    {
        // The argument must start with one of two looked-up strings; otherwise Error2 is thrown
        // with an empty string.
        if (!destObjectArgument.StartsWith(StringTable5.Lookup(-844758401)) && !destObjectArgument.StartsWith(StringTable5.Lookup(-844758521)))
        {
            throw new Error2(destObjectArgument.Substring(0, 0));
        }

        if (destObjectArgument[0] == ')')
        {
            bnxi = false;
        }

        // Drops the first and last characters and parses the rest. A one-character argument makes
        // Substring throw, and an empty or non-numeric middle makes Int32.Parse throw.
        index = Int32.Parse(destObjectArgument.Substring(1, destObjectArgument.Length - 1 - 1));

        return 0;
    }
    
    
    public override void Emit(RenderContext2 context)
    {
        // The default index of -1 and values above 32767 emit nothing.
        if ((index >= 0) && (index <= 32767))
        {
            FontMetrics metrics = context.__n44a1b102c91f815ae024bc8d().__n0bac7cfae19aeafc4595ba1d(index).__n3a71f41ae2317cdee5dc9b28();
            context.__n6cd3a20b99d8b1e976480efa().__ne31c199d3b993847da57ef16(metrics, bnxi);
        }
    }
    
    
    public override string ToString()
    {
        string s = ValueBase3.bmms + StringTable5.Lookup(-844201324).Replace(StringTable5.Lookup(-844751025), index.ToString());
        return __n84bb310bac4452fc0737d071(s);
    }
}

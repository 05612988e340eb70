/*
 * Holds an integer index, -1 until Parse or SetIndex sets it. Accept copies it into the context's
 * transform Mode, and ToString writes it into a decoded label template.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class IndexedOperator : NumberFormatterBase
{
    private int index = -1;

    public IndexedOperator()
    {
    }

    [SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581199110);
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetIndex(int value)
    {
        index = value;
    }

    public override int Parse(string str)
    {
        // The first two characters and the last one are cut off, so "ab12)" gives 12. Text shorter
        // than three characters, or a middle part that is not a number, makes Substring or
        // int.Parse throw.
        index = int.Parse(str.Substring(2, str.Length - 1 - 2));
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        context.GetTransform().Mode = (ModeFlags)index;
    }

    public override string ToString()
    {
        return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581199128).Replace(StringDecoder2.GetString(1580711850), index.ToString());
    }
}

/*
 * Tag holding one integer that Parse reads from inside a string. Accept turns the context on for a
 * nonzero index and off for zero, and ToString fills the index into a text template.
 */
using System;

internal sealed class IndexedTag : NumberFormatterBase
{
    private int index;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581198224);
    }

    public int GetIndex()
    {
        return this.index;
    }

    public void SetIndex(int value)
    {
        this.index = value;
    }

    public override int Parse(string a)
    {
        // Drops the first two characters and the last one. Example: "ab123c" gives index 123; an
        // input shorter than three characters throws.
        string n = a.Substring(2, a.Length - 1 - 2);
        index = int.Parse(n);
        return 0;
    }

    public override void Accept(IGraphicsContext3 a)
    {
        if (index == 0)
        {
            a.SetEnabled(false);
        }
        else
        {
            a.SetEnabled(true);
        }
    }

    public override string ToString()
    {
        string s = DefaultLabel + StringDecoder2.GetString(1581198250).Replace(StringDecoder2.GetString(1580711850), index.ToString());
        return s;
    }
}

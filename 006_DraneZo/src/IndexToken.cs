/*
 * A token holding one integer index. ParseIndex reads the index from between a two-character
 * prefix and a one-character suffix. WriteIndex emits it only for 0, 1 or 2.
 */
using System;

sealed class IndexToken : ValueBase3
{

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetTokenName()
    {
        return StringTable5.Lookup(-844201016);
    }

    int index;

    public int GetIndex()
    {
        return this.index;
    }

    public void SetIndex(int value)
    {
        this.index = value;
    }

    public override int ParseIndex(string value)
    {

        // The two leading characters and the final character are dropped. For example, "ab12c"
        // gives Substring(2, 5 - 1 - 2), which is "12", so index becomes 12.
        string version = value.Substring(2, value.Length - 1 - 2);
        this.index = int.Parse(version);
        return 0;
    }



    public override void WriteIndex(RenderContext2 visitor)
    {
        if (index > -1 && index < 3)
        {
            visitor.__n610eb2dd269bb2942c4c9f34(index);
        }

    }


    public override string ToString()
    {
        string baseStr = ValueBase3.bmms;
        string format = StringTable5.Lookup(-844200994);

        // The current index is substituted into the placeholder of the format template.
        baseStr += format.Replace(StringTable5.Lookup(-844751025), this.index.ToString());
        return baseStr;

    }

}

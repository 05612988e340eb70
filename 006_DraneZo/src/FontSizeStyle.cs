/*
 * Reads a one-digit size code from an argument string and, when rendering, maps codes 0, 2 and 4
 * to sizes 10, 16.66 and 12. It passes the size with a flag read from the context to the context's
 * font call; other codes change nothing. ToString rebuilds the text from a looked-up template.
 */
using System;
using System.Linq;

internal sealed partial class FontSizeStyle : ValueBase3
{
    private int fontSizeCode;
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyword()
    {
        return StringTable5.Lookup(-844201230);
    }
    public int GetFontSizeCode()
    {
        return fontSizeCode;
    }

    public void SetFontSizeCode(int value)
    {
        fontSizeCode = value;
    }

    public override int ParseArgument(string argument)
    {
        // Only the third character is read, so "ab7" gives code 7; a shorter argument throws from
        // Substring and a non-digit throws from int.Parse.
        fontSizeCode = int.Parse(argument.Substring(2, 1), ValueBase3.bmmv);
        return 0;
    }

    public override void ApplyTo(RenderContext2 context)
    {
        if (fontSizeCode == 0 || fontSizeCode == 2 || fontSizeCode == 4)
        {
            float size = 10;
            if (fontSizeCode == 2)
            {
                size = 16.66F;
            }
            else if (fontSizeCode == 4)
            {
                size = 12;
            }
            bool flag = context.__nfe5fcd0d05b9ca25beef55e9();
            context.__n6cd3a20b99d8b1e976480efa().__naf0dcb558f85b1d0261733a3(size, flag);
            context.__nf2e8bc8d7fa575ad476d7c3c(flag);
        }
    }

    public override string ToString()
    {
        string code = __n7504658cfab83d4f65d4ef0a(fontSizeCode, ValueBase3.bmmt);
        return ValueBase3.bmms + StringTable5.Lookup(-844201224).Replace(StringTable5.Lookup(-844751025), code);
    }
}

/*
 * Translates a CssValue3 into a Binding by comparing it in turn against nine Palette values cast
 * to CssValue3; the first equal one decides, and any other value raises ArgumentException.
 */
using System;

internal static class StatusMapper
{
    public static Binding MapStatus(CssValue3 type)
    {
        // Equality here uses the == operator of CssValue3 on the cast values.
        if (type == (CssValue3)ValueCatalog.Palette.liStart)
        {
            return Binding.ablist;
        }
        if (type == (CssValue3)ValueCatalog.Palette.liEnd)
        {
            return Binding.ablistEnd;
        }
        if (type == (CssValue3)ValueCatalog.Palette.liFunc)
        {
            return Binding.abpass;
        }
        if (type == (CssValue3)ValueCatalog.Palette.wait)
        {
            return Binding.abwait;
        }
        if (type == (CssValue3)ValueCatalog.Palette.cntlImg)
        {
            return Binding.abin;
        }
        if (type == (CssValue3)ValueCatalog.Palette.cntlText)
        {
            return Binding.about;
        }
        if (type == (CssValue3)ValueCatalog.Palette.imgAdjust)
        {
            return Binding.abimg;
        }
        if (type == (CssValue3)ValueCatalog.Palette.remove)
        {
            return Binding.abdelete;
        }
        if (type == (CssValue3)ValueCatalog.Palette.insert)
        {
            return Binding.abinsert;
        }
        // Reached only when none of the nine checks matched; the message and the parameter name
        // are both decoded strings.
        throw new ArgumentException(StringDecoder2.GetString(1580291386), StringDecoder2.GetString(1580291546));
    }
}

/*
 * Handles one style command. It parses the command's braced key/value list with italic toggled and
 * float mode on, then restores the previous style and prints the remaining text.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class FontStyleHandler : LocalizedParser
{
    public override bool CanParse(string s)
    {
        var isMatch = s.StartsWith(StringDecoder2.GetString(1579451196));
        return isMatch;
    }

    public override ParseResult Parse(string fontStr)
    {
        var oldFontStyle = Context.FontStyle;
        var oldNewStyle = Context.FontStyleValue;
        // The first five characters are skipped. The list that follows must be non-empty, or
        // ParseException3 is thrown.
        var floatFontStr = fontStr.Substring(5);
        var tKeyValueList = Source.GetKeyValueList(ref floatFontStr, LayoutUtils.DelimiterPair.Braces);
        if (tKeyValueList.Count == 0) throw new ParseException3(StringDecoder2.GetString(1579451184));

        FontStyle tFontStyle;
        // Italic is flipped and bold is kept: Bold|Italic becomes Bold, and Regular becomes
        // Italic.
        if ((Context.FontStyle & FontStyle.Italic) == FontStyle.Italic) tFontStyle = FontStyle.Regular;
        else tFontStyle = FontStyle.Italic;
        if ((Context.FontStyle & FontStyle.Bold) == FontStyle.Bold) tFontStyle |= FontStyle.Bold;

        Context.SetFontStyle(tFontStyle, true);
        Context.SetNormalStyleByItalicAndBold(tFontStyle);

        Context.SetFloatMode(true);
        Source.ParseKeyValueList(tKeyValueList);
        Context.SetFloatMode(false);
        // Restoring the style here limits the change to the nested list, so the text printed
        // afterwards is unaffected.
        Context.SetFontStyle(oldFontStyle, true);
        Context.SetNormalStyleByItalicAndBold(oldNewStyle);
        PrintString(floatFontStr);
        return null;
    }

	internal override void FillMap(Dictionary<string, LocalizedParser> fontParserMap)
	{
		fontParserMap.Add(StringDecoder2.GetString(1579451196), this);
	}
}

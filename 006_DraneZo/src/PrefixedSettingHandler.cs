/*
 * Handles a group of prefixed commands backed by four level counters in Context.Counters. Parse
 * finds the matching prefix and bumps its counter, which resets deeper levels. It then prints
 * numbering built from the levels, sets a scale from the base size, and parses the braced
 * key/value list at a raised ContextLevel. Finally it prints the remaining text at three quarters
 * of that scale. Counter values persist in the context, so numbering carries on between commands.
 */
using System;
using System.Collections.Generic;

internal sealed class PrefixedSettingHandler : LocalizedParser
{
    /// <summary>
    /// These are the accepted prefixes: FindPrefix tests them in array order, and FillMap registers
    /// each one.
    /// </summary>
    private static readonly string[] s_graphicsFont;
    /// <summary>
    /// Values indexed by state 0, 1 or 2; the page baseline is subtracted from the chosen one
    /// before printing.
    /// </summary>
    private static float[] s_fontPoint;
    public static string FindPrefix(string fontStr)
    {
        foreach (var state in s_graphicsFont)
        {
            // The first match wins, so a prefix that begins with another listed prefix has to
            // precede it.
            if (fontStr.StartsWith(state)) return state;
        }

        return null;
    }

    public override bool CanParse(string s)
    {
        var isMatch = FindPrefix(s) != null;
        return isMatch;
    }

    public override ParseResult Parse(string fontStr)
    {
        var fontString = FindPrefix(fontStr);
        var tFontStr = fontStr.Substring(fontString.Length);
        var keyValueList = Source.GetKeyValueList(ref tFontStr, LayoutUtils.DelimiterPair.Braces);
        if (keyValueList.Count == 0) throw new ParseException3(fontString + StringDecoder2.GetString(1579451241));

        var state = 0;
        // The counter is bumped before the levels are read, so the printed numbers already include
        // this command. Its name is the prefix without leading backslashes.
        IncrementCounter(fontString.TrimStart('\\'));
        var firstLevel = GetIndexByString(StringDecoder2.GetString(1580465573));
        var secondLevel = GetIndexByString(StringDecoder2.GetString(1580716436));
        var thirdLevel = GetIndexByString(StringDecoder2.GetString(1579505354));
        var fourthLevel = GetIndexByString(StringDecoder2.GetString(1579505365));
        Context.ClearBlocks(true);
        Context.MoveToStart();
        Context.ContextLevel++;
        Source.PrintKeyValue(StringDecoder2.GetString(1579453588), string.Empty);
        Source.PrintKeyValue(StringDecoder2.GetString(1579450576), string.Empty);

        // The first pair of compared prefixes scales to 1.5 times the base size, and the second
        // pair to the base size. Any other prefix gets 0, and after the list is parsed the scale
        // drops to 0.75 of this.
        var scale = 0f;
        if (fontString == StringDecoder2.GetString(1579454024) || fontString == StringDecoder2.GetString(1579454044))
        {
            scale = 1.5f * Context.GetBaseSize();
        }
        else if (fontString == StringDecoder2.GetString(1579454061) || fontString == StringDecoder2.GetString(1579454079))
        {
            scale = Context.GetBaseSize();
        }
        Context.SetScale(scale);

        // The first prefix prints level one as a Roman numeral. It then clears and restarts the
        // block with the same two entries plus one more.
        if (fontString == StringDecoder2.GetString(1579454024))
        {
            Source.PrintKeyValue(StringDecoder2.GetString(1579465401), string.Empty);
            Source.PrintKeyValue(StringDecoder2.GetString(1579453962) + LayoutUtils.ToRomanNumeral(firstLevel), string.Empty);
            Context.ClearBlocks(true);
            Context.MoveToStart();
            Source.PrintKeyValue(StringDecoder2.GetString(1579453588), string.Empty);
            Source.PrintKeyValue(StringDecoder2.GetString(1579450576), string.Empty);
            Source.PrintKeyValue(StringDecoder2.GetString(1579465366), string.Empty);
        }
        else if (fontString == StringDecoder2.GetString(1579454044))
        {
            Source.PrintKeyValue(StringDecoder2.GetString(1579465401), string.Empty);
            Source.PrintKeyValue(secondLevel.ToString(), string.Empty);
        }
        else if (fontString == StringDecoder2.GetString(1579454061))
        {
            // The third and fourth prefixes select s_fontPoint entries 1 and 2 and print two or
            // three level numbers joined by the same separator; all other prefixes use entry 0.
            state = 1;
            Source.PrintKeyValue(StringDecoder2.GetString(1579451724), string.Empty);
            Source.PrintKeyValue(secondLevel.ToString() + StringDecoder2.GetString(1580704052) + thirdLevel.ToString(), string.Empty);
        }
        else if (fontString == StringDecoder2.GetString(1579454079))
        {
            state = 2;
            Source.PrintKeyValue(StringDecoder2.GetString(1579451715), string.Empty);
            Source.PrintKeyValue(secondLevel.ToString() + StringDecoder2.GetString(1580704052) + thirdLevel.ToString() + StringDecoder2.GetString(1580704052) + fourthLevel.ToString(), string.Empty);
        }

        // Every prefix except the first prints its s_fontPoint value minus the page baseline
        // through a format string.
        if (!fontString.Equals(StringDecoder2.GetString(1579454024)))
        {
            Source.PrintKeyValue(string.Format(StringDecoder2.GetString(1579453982), s_fontPoint[state] - Context.Page.GetBaseline()), string.Empty);
        }

        if (keyValueList.Count > 0)
        {
            Source.ParseKeyValueList(keyValueList);
        }
        // The level is restored before the trailing text is printed at the reduced scale.
        Context.ContextLevel--;
        Context.ClearBlocks(true);
        Context.MoveToStart();
        Source.PrintKeyValue(StringDecoder2.GetString(1579453588), string.Empty);
        Context.SetScale(0.75f * scale);
        PrintString(tFontStr.TrimStart());
        return null;
    }

    internal override void FillMap(Dictionary<string, LocalizedParser> fontParserMap)
    {
        foreach (var str in s_graphicsFont)
        {
            fontParserMap.Add(str, this);
        }
    }

    private int GetIndexByString(string name)
    {
        // Any failure, such as a missing or non-numeric counter, reads as 0.
        try
        {
            return int.Parse(Context.Counters.GetValue(name));
        }
        catch (Exception)
        {
            return 0;
        }
    }

    /// <summary>
    /// Returns the old value. Resets cascade downward: bumping level one zeroes levels two to four,
    /// level two zeroes three and four, and level three zeroes four. For example, with levels at 2,
    /// 5, 1, 1, bumping level two gives 2, 6, 0, 0.
    /// </summary>
    private int IncrementCounter(string name)
    {
        var index = GetIndexByString(name);
        Context.Counters.SetValue(name, index + 1);
        if (name == StringDecoder2.GetString(1579505354))
        {
            Context.Counters.SetValue(StringDecoder2.GetString(1579505365), 0);
        }
        else if (name == StringDecoder2.GetString(1580716436))
        {
            Context.Counters.SetValue(StringDecoder2.GetString(1579505354), 0);
            Context.Counters.SetValue(StringDecoder2.GetString(1579505365), 0);
        }
        else if (name == StringDecoder2.GetString(1580465573))
        {
            Context.Counters.SetValue(StringDecoder2.GetString(1580716436), 0);
            Context.Counters.SetValue(StringDecoder2.GetString(1579505354), 0);
            Context.Counters.SetValue(StringDecoder2.GetString(1579505365), 0);
        }
        return index;
    }
}

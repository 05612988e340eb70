/*
 * Expands a repeated-pattern command into several path commands that are fed back into
 * Source.ParseCommand. Parse reads, in order, a parenthesised start point, a parenthesised step, a
 * braced count and one or more braced pattern groups. It then issues one command per repetition,
 * placing the pattern at start + step * i. Its work happens only through those side effects, so it
 * returns null.
 */
using System;
using System.Collections.Generic;

internal sealed class HatchPatternFactory : LocalizedParser
{
    // Methods
    public override bool CanParse(string str)
    {
        string name = str; return name.StartsWith(StringDecoder2.GetString(1579453942));
    }

    public override ParseResult Parse(string str)
    {
        float xbegin;
        float xstep;

        // Drops the first nine characters before scanning for groups. The remainder is passed by
        // ref, so each ExtractGroups call can continue after what the previous one read.
        string selectNthObjArgs = str.Substring(9);
        List<string> firstMatch =
            Source.ExtractGroups(ref selectNthObjArgs, LayoutUtils.DelimiterPair.Parentheses);

        if (firstMatch.Count != 1)
        {
            throw new ParseException3(StringDecoder2.GetString(1579453830));
        }

        // Empty pieces are removed before counting, so each point must yield exactly two non-empty
        // coordinates or a ParseException3 is thrown.
        string[] coordinates = LayoutUtils.RemoveEmptyStrings(firstMatch[0].Split(','));
        if (coordinates.Length != 2)
        {
            throw new ParseException3(StringDecoder2.GetString(1579453830));
        }

        xbegin = float.Parse(coordinates[0].Trim());
        float ybegin = float.Parse(coordinates[1].Trim());

        firstMatch = Source.ExtractGroups(ref selectNthObjArgs, LayoutUtils.DelimiterPair.Parentheses);
        if (firstMatch.Count != 1)
        {
            throw new ParseException3(StringDecoder2.GetString(1579453880));
        }

        coordinates = LayoutUtils.RemoveEmptyStrings(firstMatch[0].Split(','));
        if (coordinates.Length != 2)
        {
            throw new ParseException3(StringDecoder2.GetString(1579453880));
        }

        xstep = float.Parse(coordinates[0].Trim());
        float ystep = float.Parse(coordinates[1].Trim());

        firstMatch = Source.ExtractGroups(ref selectNthObjArgs, LayoutUtils.DelimiterPair.Braces);
        if (firstMatch.Count != 1)
        {
            throw new ParseException3(StringDecoder2.GetString(1579453548));
        }

        // Parsed as a float, so the loop below runs ceiling(count) times for positive values: 2.5
        // runs i = 0, 1, 2, and zero or less runs nothing.
        float count = float.Parse(firstMatch[0]);

        firstMatch = Source.ExtractGroups(ref selectNthObjArgs, LayoutUtils.DelimiterPair.Braces);
        if (firstMatch.Count == 0)
        {
            throw new ParseException3(StringDecoder2.GetString(1579453440));
        }

        string pattern = string.Empty;
        // All braced groups after the count are concatenated in order into one pattern string.
        for (int i = 0; i < firstMatch.Count; i++)
        {
            pattern += firstMatch[i];
        }

        for (int i = 0; i < count; i++)
        {
            // Example: start (10, 20), step (5, 0) and count 3 give positions (10, 20), (15, 20)
            // and (20, 20).
            string path = StringDecoder2.GetString(1580711772) + (xbegin + xstep * i) + StringDecoder2.GetString(1580709144) + (ybegin + ystep * i) + StringDecoder2.GetString(1580711760) + pattern + StringDecoder2.GetString(1580711058);

            Source.ParseCommand(path, String.Empty);
        }

        return null;
    }

    internal override void Register(Dictionary<string, LocalizedParser> parserlist)
    {
        // Registered under the same prefix that CanParse checks; Dictionary.Add throws if that key
        // is already present.
        parserlist.Add(StringDecoder2.GetString(1579453942), this);
    }
}

/*
 * Handles lines that start with "[b]" or "[i]", writes the looked-up text for the single braced
 * argument, optionally italic, and stores the rest of the line as the current name. Load registers
 * this one instance under both prefixes; CanParse and ParseCore both match the prefix through
 * FindPrefix.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class ColorPrefixHandler : ParserBase2
{
    private static readonly string[] Prefixes;

    static ColorPrefixHandler()
    {
        string[] array = new string[2];
        array[0] = "[b]";
        array[1] = "[i]";
        Prefixes = array;
    }

    public override bool CanParse(string line)
    {
        return FindPrefix(line) != null;
    }

    public override CommandResult ParseCore(string line)
    {
        string text = FindPrefix(line);
        // FindPrefix matched on the trimmed line, so cutting the prefix length after TrimStart
        // works with leading spaces: "  [b]{x}" leaves "{x}".
        string text2 = line.TrimStart().Substring(text.Length);
        List<string> list = Source.__na2ac1703ff47798cdf3dcf89(ref text2, TextUtils.BracketPair.Braces);
        if (list.Count != 1)
        {
            // ParseCore needs exactly one braced item; anything else is an error.
            throw new ParseException4(text + "]に続いてください");
        }

        // A failed lookup falls back to the literal "Unknown color", and flag records it so that
        // text is written in bold.
        string text3 = Resolver.__n1b1b7be300bb90d0a94acf12().fudx(list[0]) ?? "Unknown color";
        bool flag = text3 == "Unknown color";
        FontStyle value = Resolver.__n0f6890b5a1b8d93cbe64c658();
        if (flag)
        {
            Resolver.__nb303152c72141c9d3f78b1f5(FontStyle.Bold, true);
        }

        // Only "[i]" adds italic tags; "[b]" writes the text bare.
        string value2 = ((text == "[i]") ? "<i>" : string.Empty) + text3 + ((text == "[i]") ? "</i>" : string.Empty);
        Source.__n9844297f893c117b71d26d13(value2, string.Empty);
        if (flag)
        {
            Resolver.__nb303152c72141c9d3f78b1f5(value, true);
        }
        SetCurrentName(text2);
        return null;
    }

    private static string FindPrefix(string line)
    {
        string[] array = Prefixes;
        foreach (string text in array)
        {
            if (line.Trim().StartsWith(text))
            {
                return text;
            }
        }

        return null;
    }

    internal override void Load(Dictionary<string, ParserBase2> handlers)
    {
        string[] array = Prefixes;
        foreach (string key in array)
        {
            // Dictionary.Add throws if either prefix key is already registered.
            handlers.Add(key,
                this);
        }
    }
}

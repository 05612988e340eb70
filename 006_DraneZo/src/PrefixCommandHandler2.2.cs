/*
 * Handles names that start with "Glyph" or "Chars" by appending a text-object operator sequence to
 * Source, with the resolver switched into text mode around it. Load registers this one handler
 * under both prefixes. ParseCore emits the runs, advances by the width of any pending results, and
 * sets the current name from the part of the name after the prefix.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class PrefixCommandHandler2 : ParserBase2
{
    private static readonly String[] Prefixes;

    static PrefixCommandHandler2()
    {
        String[] prefixes = new String[2];
        prefixes[0] = "Glyph";
        prefixes[1] = "Chars";
        Prefixes = prefixes;
    }

    /// <summary>
    /// Prefixes are tried in array order with culture-sensitive StartsWith. Null means no match,
    /// and CanParse then reports false.
    /// </summary>
    private static String FindPrefix(String name)
    {
        foreach (String prefix in Prefixes)
        {
            if (name.StartsWith(prefix))
            {
                return prefix;
            }
        }

        return null;
    }

    public override bool CanParse(String name)
    {
        return FindPrefix(name) != null;
    }

    public override CommandResult ParseCore(String name)
    {
        String prefix = FindPrefix(name);
        Resolver.SetTextMode(true);
        Source.Append("BT", String.Empty);
        float offset = 0f;
        // Only the Chars prefix emits the extra marked run. The font size is lowered by 3 and then
        // restored, and the offset grows first by 0.2 times the original size, then by 0.4 times
        // the current size, e.g. 2 and then 6 at size 10.
        if (prefix == "Chars")
        {
            Source.Append(String.Format("{0} {1} Td ", offset, 0f), String.Empty);
            float fontSize = Resolver.GetFontSize();
            Resolver.SetFontSize(fontSize - 3f, true);
            offset += 2f * fontSize / 10f;
            Source.Append(String.Format("BDC ({0}) 0 Tc {1} Td (", offset, 1.8f * fontSize / 10f), String.Empty);
            Resolver.SetFontSize(fontSize, true);
            offset += 4f * Resolver.GetFontSize() / 10f;
        }

        Source.Append(String.Format(" )Tj EMC {0} {1} Td <", offset, 0f), String.Empty);
        // Each later step moves on by 0.56 times the current font size, which is 5.6 at size 10.
        offset += 5.6f * Resolver.GetFontSize() / 10f;
        Source.Append(String.Format(" >Tj {0} {1} Td <", offset, -2.15f * Resolver.GetFontSize() / 10f), String.Empty);
        offset += 5.6f * Resolver.GetFontSize() / 10f;
        Source.Append(String.Format("> Tj {0} {1} Td (", offset, 0f), String.Empty);
        if (Resolver.GetResults().Count > 0)
        {
            Resolver.Advance(new SizeF(TextUtils.GetWidth(Resolver.GetResults()), 0f));
        }

        Source.Append(") Tj ET", String.Empty);
        Resolver.SetTextMode(false);
        // The first six characters are dropped, one more than the length of either prefix, before
        // trimming.
        SetCurrentName(TextUtils.TrimBeforeSuffix(name.Substring(6)));
        return null;
    }

    internal override void Load(Dictionary<String, ParserBase2> handlers)
    {
        foreach (String prefix in Prefixes)
        {
            // Dictionary.Add throws if either prefix is already registered.
            handlers.Add(prefix, this);
        }
    }
}

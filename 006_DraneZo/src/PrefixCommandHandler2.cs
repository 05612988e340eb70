/*
 * Recognizes text starting with either of two prefixes, appends a grouped run of fragments to
 * Source whose x offsets scale with font size (with two extra fragments for the second prefix),
 * then parses the rest of the text.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class PrefixCommandHandler2 : LocalizedParser
{
    private static readonly string[] prefixes = new string[]
    {
        StringDecoder2.GetString(1579453766),
        StringDecoder2.GetString(1579453787)
    };

    /// <summary>
    /// Checks the prefixes in array order and returns the first that matches, or null, so CanParse
    /// is true only for text that begins with one of them.
    /// </summary>
    private static string FindPrefix(string text)
    {
        foreach (string prefix in prefixes)
        {
            if (text.StartsWith(prefix))
            {
                return prefix;
            }
        }
        return null;
    }

    public override bool CanParse(string text)
    {
        return FindPrefix(text) != null;
    }

    public override ParseResult Parse(string text)
    {
        string prefix = FindPrefix(text);
        float offset = 0f;

        Context.SetGrouping(true);
        Source.Append(StringDecoder2.GetString(1579453806), string.Empty);

        // The step after the first fragment uses the size read before shrinking, and the size is
        // restored before the next step; at font size 10 the offset moves from 0 to 2 to 6.
        if (prefix == StringDecoder2.GetString(1579453787))
        {
            Source.Append(string.Format(StringDecoder2.GetString(1579453811), offset, 0f), string.Empty);
            float fontSize = Context.GetFontSize();
            Context.SetFontSize(fontSize - 3f, true);
            offset += 2f * fontSize / 10f;
            Source.Append(string.Format(StringDecoder2.GetString(1579453722), offset, 1.8f * fontSize / 10f), string.Empty);
            Context.SetFontSize(fontSize, true);
            offset += 4f * Context.GetFontSize() / 10f;
        }

        Source.Append(string.Format(StringDecoder2.GetString(1579453757), offset, 0f), string.Empty);
        // Each step adds 5.6 tenths of the font size: at size 10 with no extra fragments, the
        // three fragments sit at 0, 5.6 and 11.2.
        offset += 5.6f * Context.GetFontSize() / 10f;
        Source.Append(string.Format(StringDecoder2.GetString(1579453892), offset, -2.15f * Context.GetFontSize() / 10f), string.Empty);
        offset += 5.6f * Context.GetFontSize() / 10f;
        Source.Append(string.Format(StringDecoder2.GetString(1579453935), offset, 0f), string.Empty);

        if (Context.GetResults().Count > 0)
        {
            Context.SetExtent(new SizeF(LayoutUtils.GetHorizontalSpan((IList<ParseResult>)Context.GetResults()), 0f));
        }

        Source.Append(StringDecoder2.GetString(1580710868), string.Empty);
        Context.SetGrouping(false);
        // Skips six characters whichever prefix matched; Parse always returns null.
        ParseRemainder(LayoutUtils.TrimAfterMarker(text.Substring(6)));
        return null;
    }

    internal override void RegisterPrefixes(Dictionary<string, LocalizedParser> handlers)
    {
        foreach (string prefix in prefixes)
        {
            handlers.Add(prefix, this);
        }
    }
}

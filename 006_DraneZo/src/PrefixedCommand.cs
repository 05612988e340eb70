/*
 * Handles input starting with czr, czs or czt, and registers all three prefixes to this one
 * parser. The czr and czs forms store the first and second name lists from brace-delimited
 * arguments. The czt form then requires the first list, writes both lists through Source between
 * spacing commands, restores the font size and marks the lists resolved. After that, prefixed
 * input only has its remainder parsed.
 */
using System;
using System.Collections.Generic;

sealed class PrefixedCommand : LocalizedParser
{
    private static readonly string[] prefixes = new string[3] { "czr", "czs", "czt" };
    /// <summary>
    /// Returns the matching prefix or null; the prefixes are distinct three-letter strings, so at
    /// most one can match.
    /// </summary>
    public static string FindPrefix(string input)
    {
        string[] array = prefixes;
        foreach (string text in array)
        {
            if (input.StartsWith(text))
            {
                return text;
            }
        }
        return null;
    }

    public override bool CanParse(string input)
    {
        return FindPrefix(input) != null;
    }

    public override ParseResult Parse(string input)
    {
        // Assumes CanParse returned true; for any other input text is null and the Substring calls
        // below would throw.
        string text = FindPrefix(input);
        if (Context.GetNameLists() == null)
        {
            Context.SetNameLists(new NameLists());
        }
        if (Context.GetNameLists().GetIsResolved())
        {
            ParseRemainder(input.Substring(text.Length).TrimStart());
            return null;
        }
        string rest = null;
        if (text.StartsWith("czr"))
        {
            // Whatever SplitArguments leaves in rest is discarded, so ParseRemainder below gets
            // null for both czr and czs.
            rest = input.Substring(text.Length);
            Context.GetNameLists().SetFirstNames(Source.SplitArguments(ref rest, LayoutUtils.DelimiterPair.Braces));
            rest = null;
        }
        else if (text.StartsWith("czs"))
        {
            rest = input.Substring(text.Length);
            Context.GetNameLists().SetSecondNames(Source.SplitArguments(ref rest, LayoutUtils.DelimiterPair.Braces));
            rest = null;
        }
        else if (text.StartsWith("czt"))
        {
            if (Context.GetNameLists().GetFirstNames() == null)
            {
                throw new ParseException3("HtmlSpanTag.cs");
            }
            // A missing second list, or one whose only entry is null or empty, gets a fixed
            // placeholder line added, so the second list always has at least one entry when it is
            // written below.
            if (Context.GetNameLists().GetSecondNames() == null || (Context.GetNameLists().GetSecondNames().Count == 1 && string.IsNullOrEmpty(Context.GetNameLists().GetSecondNames()[Context.GetNameLists().GetSecondNames().Count - 1])))
            {
                if (Context.GetNameLists().GetSecondNames() == null)
                {
                    Context.GetNameLists().SetSecondNames(new List<string>());
                }
                Context.GetNameLists().GetSecondNames().Add("DraneZo.Text.Paragraph has not blank line");
            }
            // Saved here and restored at the end with SetFontSize(fontSize, true).
            float fontSize = Context.GetFontSize();
            IList<ParseResult> list = Source.GetItems();
            if (list.Count > 0)
            {
                bool flag = false;
                foreach (ParseResult item in list)
                {
                    if (item is LayoutBox)
                    {
                        foreach (ParseResult inline in item as LayoutBox)
                        {
                            if (inline is BoxLayout boxLayout && !string.IsNullOrEmpty(boxLayout.GetLabel().Trim()))
                            {
                                flag = true;
                            }
                        }
                    }
                }
                if (flag)
                {
                    Source.ProcessText("I", string.Empty);
                }
                else
                {
                    list.Clear();
                }
            }
            Source.ProcessText("text-indent", string.Empty);
            Source.ProcessText("margin-top", string.Empty);
            Source.ProcessText("margin-bottom", string.Empty);
            Source.ExpandLines(Context.GetNameLists().GetFirstNames());
            Context.SetNewParagraph(true);
            Source.ProcessText("margin-bottom", string.Empty);
            if (Context.GetNameLists().GetSecondNames().Count > 0)
            {
                // The size is appended with no separator: with a 12 pt font this yields
                // margin-top18pt, and the later 0.75 factor yields margin-top9pt.
                Source.ProcessText("margin-top" + 1.5 * Context.GetFontSize() + "pt", string.Empty);
                Source.ExpandLines(Context.GetNameLists().GetSecondNames());
                Context.SetNewParagraph(true);
            }
            Source.ProcessText("margin-top" + 0.75 * Context.GetFontSize() + "pt", string.Empty);
            // A LastUpdated of DateTime.MinValue emits the current time formatted as HHmmssFFFF,
            // where FFFF omits trailing zero fraction digits; any other value emits END.
            if (Source.LastUpdated() == DateTime.MinValue)
            {
                Source.ProcessText(DateTime.Now.ToString("HHmmssFFFF"), string.Empty);
            }
            else
            {
                Source.ProcessText("END", string.Empty);
            }
            Context.SetNewParagraph(true);
            Source.ProcessText("margin-bottom", string.Empty);
            Source.ProcessText("margin-top" + 1.5 * Context.GetFontSize() + "pt", string.Empty);
            Context.SetFontSize(fontSize, true);
            Context.GetNameLists().SetIsResolved(true);
            rest = input.Substring(text.Length).TrimStart();
        }
        ParseRemainder(rest);
        return null;
    }

    internal override void Register(Dictionary<string, LocalizedParser> parsers)
    {
        string[] array = prefixes;
        foreach (string prefix in array)
        {
            // Dictionary.Add throws if a prefix is already a key, so this can run only once per
            // dictionary.
            parsers.Add(prefix, this);
        }
    }
}

/*
 * Handles text that starts with a fixed prefix. The text after the first five characters is read
 * as nested arguments, which are processed one context level deeper with a translated flag set.
 * Whatever remains is passed to ParseRemainder, and the method returns null.
 */
using System.Collections.Generic;

internal sealed class PrefixHandler2 : LocalizedParser
{
    public override bool CanParse(string text)
    {
        return text.StartsWith(StringDecoder2.GetString(1579453276));
    }

    public override ParseResult Parse(string text)
    {
        string remainder = text.Substring(5);
        Source.SetNested(true);
        List<string> arguments = Source.ReadArguments(ref remainder, null);
        // Rejected before the context level or flag changes.
        if (arguments.Count == 0)
        {
            throw new ParseException3(StringDecoder2.GetString(1579453264));
        }
        // The level rises only around ProcessArguments, and nesting is switched off again before
        // the remainder is parsed.
        Context.ContextLevel++;
        Context.SetBool(LayoutUtils.LookupTranslation(StringDecoder2.GetString(1579453193), StringDecoder2.GetString(1579453186)), true);
        Source.ProcessArguments(arguments);
        Context.ContextLevel--;
        Source.SetNested(false);
        ParseRemainder(remainder);
        return null;
    }

    internal override void Register(Dictionary<string, LocalizedParser> parsers)
    {
        parsers.Add(StringDecoder2.GetString(1579453276), this);
    }
}

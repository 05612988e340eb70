/*
 * Handles lines that start with an encoded prefix, under which the resolver registers itself.
 * Parse allows at most one bracket group and exactly one identifier token. It declares each
 * comma-separated identifier with the bracket list read from the line, stores the remaining text
 * as the expression, and always returns null.
 */
using System.Collections.Generic;

sealed class PrefixResolver: LocalizedParser
{
    public override bool CanParse(string trimLine)
    {
        return trimLine.StartsWith(StringDecoder2.GetString(1579452624));
    }


    public override ParseResult Parse(string trimLine)
    {
            // Drops the first 11 characters; a shorter line throws ArgumentOutOfRangeException.
            string directive = trimLine.Substring(11);

            var ifelementstatement = Source.Tokenize(ref directive, LayoutUtils.DelimiterPair.Brackets);
            if(ifelementstatement.Count>1)
                throw new ParseException3(StringDecoder2.GetString(1579452642));

            var identifiersList = Source.Tokenize(ref directive, null);
            if(identifiersList.Count!=1)
                throw new ParseException3(StringDecoder2.GetString(1579452563));

            var ifBool = identifiersList[0].Split(',');


            foreach (var t in ifBool)
            {
             var idents = new List<string>();

             // The list is read from the whole trimmed line, so every identifier is declared with
             // the same contents, each in its own new list.
             RtfParser.ReadBracketList(trimLine, LayoutUtils.DelimiterPair.Brackets, idents);
                        Source.Declare(t.Trim(), idents);
           
            }
           


            SetExpression(LayoutUtils.TrimAfterMarker(directive));

     return null;
    }

    internal override void Register(Dictionary<string, LocalizedParser> instances)
    {
        instances.Add(StringDecoder2.GetString(1579452624), this);
    }

}

/*
 * Expands a repeat command into several generated entries. The text after the prefix must hold, in
 * order: a (x, y) start, a (x, y) step, a {count} group, and one or more further brace groups. For
 * each index below the count, the parser builds an entry from start + step × index and the joined
 * brace groups. It pushes that entry back onto Source and returns nothing itself.
 */
using System.Collections.Generic;

internal sealed class SpecificationParser : ParserBase2
{
    public override bool CanParse(string text) => text.StartsWith(StringTable5.Lookup(-843777625));

    public override CommandResult ParseCore(string text)
    {
      // The first nine characters are dropped. ExtractGroups is then called several times on the
      // same string by ref, so the parse relies on each call moving input past the groups it
      // returned.
      string input = text.Substring(9);
      List<string> stringList1 = Source.ExtractGroups(ref input, TextUtils.BracketPair.Parentheses);
      if (stringList1.Count != 1)
        throw new ParseException4(StringTable5.Lookup(-843777609));
      string[] strArray = stringList1[0].Split(',');
      // Empty pieces are removed before the count check, so "(1,,2)" still gives two numbers.
      string[] start = TextUtils.RemoveEmptyStrings(strArray);
      if (start.Length != 2)
        throw new ParseException4(StringTable5.Lookup(-843777609));
      // float.Parse is called without a format provider, so it follows the current culture.
      float startX = float.Parse(start[0].Trim());
      float startY = float.Parse(start[1].Trim());
      stringList1 = Source.ExtractGroups(ref input, TextUtils.BracketPair.Parentheses);
      if (stringList1.Count != 1)
        throw new ParseException4(StringTable5.Lookup(-843777443));
      char[] chArray = new char[1]{ ',' };
      string[] step = TextUtils.RemoveEmptyStrings(stringList1[0].Split(chArray));
      if (step.Length != 2)
        throw new ParseException4(StringTable5.Lookup(-843777443));
      float stepX = float.Parse(step[0].Trim());
      float stepY = float.Parse(step[1].Trim());
      stringList1 = Source.ExtractGroups(ref input, TextUtils.BracketPair.Braces);
      if (stringList1.Count != 1)
        throw new ParseException4(StringTable5.Lookup(-843777535));
      // The count is parsed as a float. Because the loop runs while index < count, a count of 2.5
      // produces three entries, at indexes 0, 1 and 2.
      float result = float.Parse(stringList1[0]);
      List<string> stringList2 = Source.ExtractGroups(ref input, TextUtils.BracketPair.Braces);
      if (stringList2.Count == 0)
        throw new ParseException4(StringTable5.Lookup(-843777483));
      string functions = string.Empty;
      // All remaining brace groups are joined with nothing between them into one body, and that
      // body is repeated in every entry.
      for (int index = 0; index < stringList2.Count; ++index)
        functions += stringList2[index];
      for (int index = 0; index < result; ++index)
      {
        // With a start x of 10 and a step x of 5, the entries get x values 10, 15, 20 and so on,
        // and y follows the same rule.
        string entry = StringTable5.Lookup(-844751243) + (startX + stepX * index).ToString() + StringTable5.Lookup(-844753871) + (startY + stepY * index).ToString() + StringTable5.Lookup(-844751239) + functions + StringTable5.Lookup(-844751289);
        Source.PushText(entry, string.Empty);
      }
      // The results reach the caller only through Source.PushText, so the return value is always
      // null.
      return (CommandResult) null;
    }

    internal override void Load(
      Dictionary<string, ParserBase2> parsers)
    {
      // The parser registers under the same prefix that CanParse tests. Dictionary.Add throws if
      // that key is already present.
      parsers.Add(StringTable5.Lookup(-843777625), (ParserBase2) this);
    }
}

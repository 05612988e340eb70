/*
 * Holds static text helpers. One replaces each numeric-entity match with a character, one swaps a
 * single fixed token for another, and one returns UTF-8.
 */
using System;
using System.Text;
using Aspose.Diagram;
internal sealed class EntityDecoder
{
    public EntityDecoder()
    {
    }
    private static System.Text.RegularExpressions.Regex numericEntityPattern = new System.Text.RegularExpressions.Regex(StringTable.GetString2(-231438702));
    internal static string DecodeNumericEntities(string text)
    {
        System.Text.RegularExpressions.MatchCollection matches = numericEntityPattern.Matches(text);
        foreach (System.Text.RegularExpressions.Match match in matches)
        {
            // Convert.ToInt32 parses group 1 as decimal and the cast to char truncates it to 16
            // bits, so a non-digit group throws FormatException.
            char c = (char)System.Convert.ToInt32(match.Groups[1].Value);
            // Replace changes every occurrence of the matched text at once, so a later identical
            // match finds nothing left to replace.
            text = text.Replace(match.Value, c.ToString());
        }
        return text;
    }
    
    internal static string ReplaceTokens(string text)
    {
        return text.Replace(StringTable.GetString2(-231418275), StringTable.GetString2(-231438978));
    }
    internal static System.Text.Encoding GetUtf8Encoding()
    {
        return System.Text.Encoding.UTF8;
    }
}

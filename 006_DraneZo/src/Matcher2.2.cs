/*
 * Matches one name taken from the string table and is never optional. It handles braces by
 * checking the text between the first '{' at or after start and the next '}', storing that brace's
 * absolute position and returning null.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class Matcher2 : MatcherBase {
    public override bool MatchesName(string name)
    {
        string expected = StringTable.GetString(-567740431);
        bool result = expected.Equals(name);
        return result;
    }

    public override List<Token> ParseBraces(string text, Context2 context, Parser.ParseOptions options, int start) {
        string value = text.Substring(start);
        // With no '{', IndexOf gives -1 and open becomes 0, so the content begins at start.
        int open = value.IndexOf('{') + 1;
        int close = value.IndexOf('}', open);
        string content = value.Substring(open, close - open);
        Checker.Check(content);
        position = start + close;
        List<Token> result = null;
        return result;
    }

    [SpecialName]
    public override bool IsOptional()
    {
        return false;
    }
}

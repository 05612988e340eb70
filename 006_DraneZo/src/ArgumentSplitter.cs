/*
 * Splits one argument-list value into three token lists, keyed by the names from ArgumentNames.
 * The keyword tables of three other properties, looked up in the parse context, decide where each
 * keyword goes. The other overrides return fixed identity values.
 */
using System.Collections.Generic;

internal sealed class ArgumentSplitter : ArgumentListBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string TokenName()
    {
        return StringTable5.Lookup(-844738505);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 TokenKind()
    {
        return ValueKind3.ArgumentList;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsMarker()
    {
        return false;
    }

    /// <summary>
    /// These three lookups, in this order, are also the keys of the dictionary SplitByCategory
    /// returns.
    /// </summary>
    public override List<string> ArgumentNames()
    {
        return new List<string> { StringTable5.Lookup(-844952054), StringTable5.Lookup(-844952018), StringTable5.Lookup(-844761754) };
    }

    protected override Dictionary<string, IList<Token4>> SplitByCategory(ParseContext context, Token4 literal)
    {
        // Each lookup is cast to ColorKeywordBase, so a property of another type for these kinds
        // throws InvalidCastException before any token is read.
        Registry2<CssValue> paragraphKeywords = ((ColorKeywordBase)context.FindProperty(ValueKind3.ParagraphMark)).Table();
        Registry2<CssValue> parsKeywords = ((ColorKeywordBase)context.FindProperty(ValueKind3.Paragraph)).Table();
        Registry2<CssValue> tableKeywords = ((ColorKeywordBase)context.FindProperty(ValueKind3.Table)).Table();

        List<Token4> commonTokens = new List<Token4>();
        List<Token4> parsTokens = new List<Token4>();
        List<Token4> tablesTokens = new List<Token4>();

        // Tokens whose kind the switch does not handle are dropped and appear in no list.
        foreach (Token4 literalValue in ExpressionParser3.EnumerateTokens(literal))
        {
            short literalType = literalValue.GetKind();

            switch (literalType)
            {
                // Kinds 51 and 12 go into all three lists, so every output sees them.
                case 51:
                    commonTokens.Add(literalValue);
                    parsTokens.Add(literalValue);
                    tablesTokens.Add(literalValue);
                    break;
                case 12:
                    commonTokens.Add(literalValue);
                    parsTokens.Add(literalValue);
                    tablesTokens.Add(literalValue);
                    break;
                case 35:
                    string text = literalValue.GetText().ToLowerInvariant();

                    // Tables are tried in a fixed order and the first match wins. A word found in
                    // the Paragraph table goes only to the common list, even if the ParagraphMark
                    // or Table tables also hold it. The text is lowercased first.
                    if (parsKeywords.Find(text) != null)
                    {
                        commonTokens.Add(literalValue);
                    }
                    else if (paragraphKeywords.Find(text) != null)
                    {
                        parsTokens.Add(literalValue);
                    }
                    else if (tableKeywords.Find(text) != null)
                    {
                        tablesTokens.Add(literalValue);
                    }
                    else
                    {
                        // A kind 35 word that none of the three tables knows aborts the whole
                        // split instead of being skipped.
                        throw ErrorFactory.UnknownKeyword(text);
                    }
                    break;
                case 27:
                    commonTokens.Add(literalValue);
                    break;
            }
        }

        return new Dictionary<string, IList<Token4>>
        {
            [StringTable5.Lookup(-844952054)] = commonTokens,
            [StringTable5.Lookup(-844952018)] = parsTokens,
            [StringTable5.Lookup(-844761754)] = tablesTokens
        };
    }
}

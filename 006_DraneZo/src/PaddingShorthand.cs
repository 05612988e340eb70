/*
 * Expands a padding shorthand into four side entries by the one-to-four-value rule, keyed by the
 * same four names, in the same order, that GetSideNames returns.
 */
using System.Collections.Generic;

internal sealed class PaddingShorthand : ArgumentListBase
{
    public override string GetShorthandName()
    {
        return StringTable5.Lookup(-844737089);
    }

    public override ValueKind3 GetValueKind()
    {
        return ValueKind3.Padding;
    }

    public override bool IsInherited()
    {
        return false;
    }

    protected override Dictionary<string, IList<Token4>> ExpandSides(ParseContext property, Token4 cssValue)
    {
        // The parsed list is extended in place: a gives a, a, a, a; a, b gives a, b, a, b; a, b, c
        // gives a, b, c, b.
        IList<Token4> list = ExpressionParser3.expr(cssValue);
        switch (list.Count)
        {
            case 1:
                list.Add(list[0]);
                list.Add(list[0]);
                list.Add(list[0]);
                break;

            case 2:
                list.Add(list[0]);
                list.Add(list[1]);
                break;

            case 3:
                list.Add(list[1]);
                break;
        }
        // Lists of five or more values fail, reporting the fifth token.
        if (list.Count > 4)
        {
            throw ErrorFactory.dwyk(list[4]);
        }
        // Each side gets its own one-token list, so the first and third keys share a value when
        // two are given.
        return new Dictionary<string, IList<Token4>>
                   {
                       {StringTable5.Lookup(-844703994), new List<Token4> {list[0]}},
                       {StringTable5.Lookup(-844703928), new List<Token4> {list[1]}},
                       {StringTable5.Lookup(-844704127), new List<Token4> {list[2]}},
                       {StringTable5.Lookup(-844704080), new List<Token4> {list[3]}}
                   };
    }

    public override List<string> GetSideNames()
    {
        return new List<string>
                   {
                       StringTable5.Lookup(-844703994),
                       StringTable5.Lookup(-844703928),
                       StringTable5.Lookup(-844704127),
                       StringTable5.Lookup(-844704080)
                   };
    }
}

/*
 * Splits an expression argument into exactly two named option slots, so that a single value is
 * used for both.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ExprArgumentRule : ArgumentListBase
{
    public override string GetLabel()
    {
        return StringTable5.Lookup(-844955477);
    }

    public override ValueKind3 GetKind()
    {
        return ValueKind3.PairedValue;
    }

    public override bool IsHidden()
    {
        return false;
    }

    public override List<string> GetOptionNames()
    {
        return new List<string>() { StringTable5.Lookup(-844955460), StringTable5.Lookup(-844955517) };
    }

    protected override Dictionary<string, IList<Token4>> BuildOptionMap(ParseContext a, Token4 b)
    {
        List<Token4> c = new List<Token4>();
        List<Token4> d = new List<Token4>();
        Token4[] e = ExpressionParser3.Split(b).ToArray();
        // An empty split or more than two parts is rejected with the original token text in the
        // error.
        if (e.Length == 0 || e.Length > 2) {
            throw ErrorFactory.InvalidValue(b.GetText());
        }

        c.Add(e[0]);
        // With two parts, the first goes to the first option and the second to the other; with one
        // part, that same token fills both.
        if (e.Length == 2) {
            d.Add(e[1]);
        } else if (e.Length == 1) {
            d.Add(e[0]);
        }

        return new Dictionary<string, IList<Token4>>() { { StringTable5.Lookup(-844955460), c }, { StringTable5.Lookup(-844955517), d } };
    }
}

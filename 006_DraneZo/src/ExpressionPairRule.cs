/// <summary>
/// Splits one token's expression into the two named groups of an argument-list rule, using the same
/// two names that GetNames reports.
/// </summary>
internal sealed class ExpressionPairRule : ArgumentListBase {
    public override string GetKey() {
        return StringTable5.Lookup(-844955581);
    }
    public override ValueKind3 GetCodePage() {
        return ValueKind3.ExpressionPair;
    }
    public override bool IsSigned() {
        return false;
    }
    public override System.Collections.Generic.List<string> GetNames() {
        return new System.Collections.Generic.List<string>(){StringTable5.Lookup(-844955575), StringTable5.Lookup(-844726992)};
    }
    protected override System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<Token4>> BuildGroups(ParseContext context, Token4 token) {
        System.Collections.Generic.List<Token4> first = new System.Collections.Generic.List<Token4>();
        System.Collections.Generic.List<Token4> second = new System.Collections.Generic.List<Token4>();
        Token4[] parts = System.Linq.Enumerable.ToArray<Token4>(ExpressionParser3.expr(token));
        // The expression must yield one or two parts; zero parts or more than two raise the error
        // built from the token.
        if (parts.Length == 0 || parts.Length > 2) {
            throw ErrorFactory.dwyi(token.__nbdf3de18be5b39524ca52f8e());
        }
        first.Add(parts[0]);
        // A single part fills both groups, so a one-part expression a acts as the pair a, a. Two
        // parts go one to each group, in order.
        if (parts.Length == 2) {
            second.Add(parts[1]);
        } else if (parts.Length == 1) {
            second.Add(parts[0]);
        }
        // The keys come from the same lookups as GetNames, with the first part under the first
        // name.
        return new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<Token4>>(){{ StringTable5.Lookup(-844955575), first }, { StringTable5.Lookup(-844726992), second }};
    }
}

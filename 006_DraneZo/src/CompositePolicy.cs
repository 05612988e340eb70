/// <summary>
/// Describes a keyword-list value. It registers four keyword names mapped to Registry6 defaults,
/// and its default is a one-item list holding KeywordC. ResolveChain walks a linked token chain
/// through GetNext, resolves each token with the base resolver, and collects the results into a
/// ValueList in chain order. The do-while resolves the first token before testing for the end, so a
/// single token still gives a one-item list, and a null start token is not allowed.
/// </summary>
internal sealed class CompositePolicy : BaseDescriptor
{
    private static Registry2<CssValue> policyMap;

    static CompositePolicy()
    {
        policyMap = new Registry2<CssValue>();
        policyMap.Add(StringTable5.Lookup(-844989368), Registry6.Defaults.KeywordA);
        policyMap.Add(StringTable5.Lookup(-844703226), Registry6.Defaults.KeywordB);
        policyMap.Add(StringTable5.Lookup(-844740210), Registry6.Defaults.KeywordC);
        policyMap.Add(StringTable5.Lookup(-844747028), Registry6.Defaults.KeywordD);
    }

    public override string GetLabel()
    {
        return StringTable5.Lookup(-844676575);
    }

    public override ValueKind3 GetKind()
    {
        return ValueKind3.KeywordList;
    }

    public override bool IsHidden()
    {
        return false;
    }

    public override CssValue GetDefaultPolicy()
    {
        return new ValueList(new CssValue[] { Registry6.Defaults.KeywordC });
    }

    public override Registry2<CssValue> GetPolicyMap()
    {
        return policyMap;
    }

    public override CssValue ResolveChain(Token4 a, ParseContext b)
    {
        System.Collections.Generic.List<CssValue> c = new System.Collections.Generic.List<CssValue>();
        do {
            c.Add(base.ResolveChain(a, b));
            a = a.GetNext();
        }             while (a != null);

        return new ValueList(c);
    }
}

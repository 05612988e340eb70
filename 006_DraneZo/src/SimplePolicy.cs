/// <summary>
/// Describes a single-keyword value whose policy map holds just one keyword name, mapped to
/// KeywordC, which is also its default.
/// </summary>
internal sealed class SimplePolicy : CodecBase
{
    private static Registry2<CssValue> policyMap;

    static SimplePolicy()
    {
        policyMap = new Registry2<CssValue>();
        policyMap.Add(StringTable5.Lookup(-844740210), Registry6.Defaults.KeywordC);
    }

    public override string GetLabel()
    {
        return StringTable5.Lookup(-844727005);
    }

    public override ValueKind3 GetKind()
    {
        return ValueKind3.SingleKeyword;
    }

    public override bool IsHidden()
    {
        return false;
    }

    public override CssValue GetDefaultPolicy()
    {
        return Registry6.Defaults.KeywordC;
    }

    public override Registry2<CssValue> GetPolicyMap()
    {
        return policyMap;
    }
}

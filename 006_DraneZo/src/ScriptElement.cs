/// <summary>
/// Rule element whose GetRuleType returns 70. After the base identity read, ReadIdentity stores the
/// binder's albo result as source, so GetSource returns null until then. RegisterIdentity calls
/// ajwx when the namespace prefix is null or empty and then hands itself to
/// __n9b823cb2a60f4f427c8a53f5's result. Finish calls ajww when there is no first child and
/// ajwn().fbvl() holds, then hands itself to that same object. HandleAttribute calls ajwv only for
/// one decoded key whose value fails MatchesPrimaryKind.
/// </summary>
internal sealed class ScriptElement : NamespaceRule
{
    protected DocumentMetadata source;

    public override void ReadIdentity(ParseContext binder)
    {
        base.ReadIdentity(binder);
        source = binder.albo();
    }

    public DocumentMetadata GetSource()
    {
        return source;
    }

    internal override void RegisterIdentity()
    {
        if (string.IsNullOrEmpty(GetNamespacePrefix()))
        {
            ajwx(StringDecoder2.GetString(1580716745));
        }

        __n9b823cb2a60f4f427c8a53f5().__n544c46606259f892a83e0de9(this);
    }

    internal override void Finish()
    {
        if (firstChild == null && ajwn().fbvl())
        {
            ajww(StringDecoder2.GetString(1579540767));
        }

        __n9b823cb2a60f4f427c8a53f5().__n4c446555832feac1d0ca7824(this);
    }

    internal override void HandleAttribute(IViewportInfo viewport, string key, string value)
    {
        if (StringDecoder2.GetString(1580666737).Equals(key) && !MatchesPrimaryKind(key, value))
        {
            ajwv(viewport, key, value);
        }
    }

    public override string __n3fabb84777053298af0acb1f()
    {
        return StringDecoder2.GetString(1580716182);
    }

    public override int GetRuleType()
    {
        return 70;
    }
}

/// <summary>
/// A leaf text rule for hyperlinks. On entry it pushes a Link scope. When CatalogKey050 is present,
/// it emits through the environment a fixed opening, the attribute value, an optional extra
/// attribute, and a closing. It always returns false and pops the scope in CanRestore.
/// </summary>
internal sealed class TaggedLinkWriter : RuleBase2
{
    public override bool __n5e86a54b6ddd527ddee0fec7(Element6 a, ScopeContext2 b)
    {
        b.PushScope(AccessLevel.Link);
        if (Accessors.HasAttributeNode(a, Config2.CatalogKeys.CatalogKey050))
        {
            b.GetEnvironment().exgu(b, StringDecoder2.GetString(1580264469));
            // When dpfv is true, the value goes through dpfw().ceun before being emitted;
            // otherwise it is emitted as read.
            if (b.GetOptions().dpfv()) b.GetEnvironment().exgu(b, StringDecoder2.GetString(1580264884), new System.Object[] { b.GetOptions().dpfw().ceun(Accessors.GetAttribute(a, Config2.CatalogKeys.CatalogKey050)) });
            else b.GetEnvironment().exgu(b, StringDecoder2.GetString(1580264884), new System.Object[] { Accessors.GetAttribute(a, Config2.CatalogKeys.CatalogKey050) });
            if (a.HasAttribute(StringDecoder2.GetString(1580264495)))
            {
                // IsActive is off only for this emission and is then restored to its prior value,
                // not forced on.
                bool wasActive = b.GetIsActive();
                b.SetIsActive(false);
                b.GetEnvironment().exgu(b, StringDecoder2.GetString(1580264521), new System.Object[] { a.GetAttribute(StringDecoder2.GetString(1580264495)) });
                b.SetIsActive(wasActive);
            }
            b.GetEnvironment().exgu(b, StringDecoder2.GetString(1580704161));
        }
        return false;
    }
    public override bool CanRestore(Element6 a, ScopeContext2 b)
    {
        // Pops the Link scope pushed on entry, so both calls must run as a pair.
        b.PopScope();
        return false;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsLeaf()
    {
        return true;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override NodeFlags GetFlags()
    {
        return NodeFlags.Hyperlink;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind5 Mode()
    {
        return ValueKind5.Text;
    }
}

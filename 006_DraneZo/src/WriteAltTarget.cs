/// <summary>
/// A leaf text rule for alternate targets. It pushes an Alternate scope and, when CatalogKey050 is
/// present, emits a label, the CatalogKey050 value, an optional CatalogKey101 value and a closing.
/// The value, CatalogKey101 and closing templates are the same ones TaggedLinkWriter uses. It
/// always returns false, and CanRestore pops the scope.
/// </summary>
internal sealed class WriteAltTarget : RuleBase2
{
    public override bool __n5e86a54b6ddd527ddee0fec7(Element6 a, ScopeContext2 b)
    {
        b.PushScope(AccessLevel.Alternate);
        if (Accessors.HasAttributeNode(a, Config2.CatalogKeys.CatalogKey050))
        {
            bool wasActive = b.GetIsActive();
            b.SetIsActive(false);
            // The label is read from aitn, even though CatalogKey050 gated this branch, and is
            // emitted with IsActive off.
            System.String label = Accessors.GetAttribute(a, Config2.CatalogKeys.aitn);
            b.GetEnvironment().exgu(b, StringDecoder2.GetString(1580264865), new System.Object[] { label });
            b.SetIsActive(wasActive);
            ValueKind5 previousLabel = b.GetLastLabelValue();
            // For Xml targets only, the last label value is set to Attribute while the value is
            // written, then restored.
            if (b.GetTarget().fudp() == NodeKind2.Xml) b.SetLastLabelValue(ValueKind5.Attribute);
            // When dpfv is true, the value passes through dpfw().ceun first.
            if (b.GetOptions().dpfv()) b.GetEnvironment().exgu(b, StringDecoder2.GetString(1580264884), new System.Object[] { b.GetOptions().dpfw().ceun(Accessors.GetAttribute(a, Config2.CatalogKeys.CatalogKey050)) });
            else b.GetEnvironment().exgu(b, StringDecoder2.GetString(1580264884), new System.Object[] { Accessors.GetAttribute(a, Config2.CatalogKeys.CatalogKey050) });
            if (b.GetTarget().fudp() == NodeKind2.Xml) b.SetLastLabelValue(previousLabel);
            if (Accessors.HasAttributeNode(a, Config2.CatalogKeys.CatalogKey101))
            {
                bool wasAltActive = b.GetIsActive();
                // As with the label, IsActive is turned off only for this emission and then put
                // back as it was.
                b.SetIsActive(false);
                b.GetEnvironment().exgu(b, StringDecoder2.GetString(1580264521), new System.Object[] { Accessors.GetAttribute(a, Config2.CatalogKeys.CatalogKey101) });
                b.SetIsActive(wasAltActive);
            }
            b.GetEnvironment().exgu(b, StringDecoder2.GetString(1580704161));
        }
        return false;
    }
    public override bool CanRestore(Element6 a, ScopeContext2 b)
    {
        // Removes the Alternate scope pushed on entry.
        b.PopScope();
        return false;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsLeaf()
    {
        return true;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind5 Mode()
    {
        return ValueKind5.Text;
    }
}

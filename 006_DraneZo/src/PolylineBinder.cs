/// <summary>
/// Exposes Points and AnimatedPoints of PolylineElement as read-only binding members with null
/// setters. Each getter returns null for a null value. Otherwise it returns the cilj() result of
/// ValueConverter.cill applied to the value and bybm().
/// </summary>
internal sealed class PolylineBinder : BindingBase<PolylineElement>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string LocalName() { return StringTable.xmn(-74640072); }

    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() { return StringTable.xmn(-74615765); }

    protected override void RegisterProperties(BindingContext<PolylineElement>.PropertyBuilder desc)
    {
        desc.fazh(StringTable.xmn(-74640096), ValueKind.Read, element =>
        {
            var val = element.Points;
            return val != null ? ValueConverter.cill(val, bybm()).cilj() : null;
        }, null);
        desc.fazh(StringTable.xmn(-74640035), ValueKind.Read, element =>
        {
            var val = element.AnimatedPoints;
            return val != null ? ValueConverter.cill(val, bybm()).cilj() : null;
        }, null
        );
    }
}

/// <summary>
/// Exposes the four geometry values of EllipseElement (Cx, Cy, Rx, Ry) as read-only binding
/// members. Each getter returns null when the element value is null. Otherwise it passes the value
/// to ValueConverter.cill together with bybm() and returns cilj() of that result. Every
/// registration pairs ValueKind.Read with a null setter, so nothing here writes to the element.
/// </summary>
internal sealed class EllipseBinder : BindingBase<EllipseElement>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string LocalName() { return StringTable.xmn(-74618646); }

    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() { return StringTable.xmn(-74615765); }

    protected override void RegisterProperties(BindingContext<EllipseElement>.PropertyBuilder desc)
    {
        desc.fazh(StringTable.xmn(-74615728), ValueKind.Read, element =>
        {
            var val = element.Cx;
            return val != null ? ValueConverter.cill(val, bybm()).cilj() : null;
        }, null);
        desc.fazh(StringTable.xmn(-74921342), ValueKind.Read, element =>
        {
            var val = element.Cy;
            return val != null ? ValueConverter.cill(val, bybm()).cilj() : null;
        }, null);
        desc.fazh(StringTable.xmn(-74618862), ValueKind.Read, element =>
        {
            var val = element.Rx;
            return val != null ? ValueConverter.cill(val, bybm()).cilj() : null;
        }, null);
        desc.fazh(StringTable.xmn(-74618869), ValueKind.Read, element =>
        {
            var val = element.Ry;
            return val != null ? ValueConverter.cill(val, bybm()).cilj() : null;
        }, null);
    }
}

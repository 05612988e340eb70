/// <summary>
/// Supplies the keyword table for a non-numeric color-interpolation value. The static constructor
/// fills one shared map once, with three looked-up keywords tied to registry values, and the
/// default emyt is among them. GetKindMap returns that same map to every caller.
/// </summary>
internal sealed class PropertyKindProvider : ColorKeywordBase {
    private static Registry2<CssValue> kindMap;
    static PropertyKindProvider() {
        kindMap = new Registry2<CssValue>();
        kindMap.guzc(StringTable5.Lookup(-844991710), Registry6.Defaults.enbk);
        kindMap.guzc(StringTable5.Lookup(-844725559), Registry6.Defaults.emyt);
        kindMap.guzc(StringTable5.Lookup(-844991689), Registry6.Defaults.enbl);
    }
    public override string GetDisplayName() {
        return StringTable5.Lookup(-844954789);
    }
    public override ValueKind3 GetKind() {
        return ValueKind3.ColorInterpolation;
    }
    public override bool IsNumeric() {
        return false;
    }
    public override CssValue GetDefault() {
        return Registry6.Defaults.emyt;
    }
    public override Registry2<CssValue> GetKindMap() {
        return kindMap;
    }
}

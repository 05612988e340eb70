/// <summary>
/// Describes a font rule kind that is not conditional. It reports PropertyName.FontRule, a name
/// from StringTable3, and a map of five descriptors that the static constructor registers once with
/// values from FontPropertyCatalog.FontProperties. DefaultStyle returns aoff, the first value
/// registered. Properties returns the single static map itself, so every instance and caller shares
/// it.
/// </summary>
internal sealed class FontRuleDescriptor : CssRuleBase {
    private static PropertyMap<ColorValue> descriptors;
    static FontRuleDescriptor() {
        descriptors = new PropertyMap<ColorValue>();
        descriptors.cpmw(StringTable3.fnyf(-1479882785), FontPropertyCatalog.FontProperties.aoff);
        descriptors.cpmw(StringTable3.fnyf(-1479654608), FontPropertyCatalog.FontProperties.aomi);
        descriptors.cpmw(StringTable3.fnyf(-1479893051), FontPropertyCatalog.FontProperties.aomj);
        descriptors.cpmw(StringTable3.fnyf(-1479656889), FontPropertyCatalog.FontProperties.aomk);
        descriptors.cpmw(StringTable3.fnyf(-1479656843), FontPropertyCatalog.FontProperties.aoml);
    }
    public override string RuleName() {
        return StringTable3.fnyf(-1479866119);
    }
    public override PropertyName RuleKind() {
        return PropertyName.FontRule;
    }
    public override bool IsConditional() {
        return false;
    }
    public override ColorValue DefaultStyle() {
        return FontPropertyCatalog.FontProperties.aoff;
    }
    public override PropertyMap<ColorValue> Properties() {
        return descriptors;
    }
}

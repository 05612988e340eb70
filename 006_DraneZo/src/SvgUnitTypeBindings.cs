/// <summary>
/// Exposes three numeric constants on the SVGUnitTypes script binding, each registered through fazj
/// with a value that bokn builds from the doubles 0, 1 and 2.
/// </summary>
internal sealed class SvgUnitTypeBindings : BindingBase<Aspose.Html.Dom.Svg.SVGUnitTypes> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ScriptName() {
        return StringTable.xmn(-74642319);
    }
    protected override void RegisterMembers(BindingContext<Aspose.Html.Dom.Svg.SVGUnitTypes>.PropertyBuilder builder) {
        builder.fazj(StringTable.xmn(-74642332), bokn(0d));
        builder.fazj(StringTable.xmn(-74641536), bokn(1d));
        builder.fazj(StringTable.xmn(-74641497), bokn(2d));
    }
}

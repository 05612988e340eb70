using System;

/// <summary>
/// Binds three constant attributes with values 0, 1 and 2 and one read-only computed attribute.
/// </summary>
internal sealed class MarkerAttributeBuilder : BindingBase<hax>
{
    public override string ElementName()
    {
        return StringTable.xmn(-74618880);
    }
    protected override void DefineAttributes(BindingContext<hax>.PropertyBuilder builder)
    {
        // The constants are doubles, so scripts see numbers rather than integers.
        builder.fazj(StringTable.xmn(-74618825), bokn(0d));
        builder.fazj(StringTable.xmn(-74618788), bokn(1d));
        builder.fazj(StringTable.xmn(-74618760), bokn(2d));
        // A null setter makes this attribute read-only to scripts.
        builder.fazh(StringTable.xmn(-74899363), ValueKind.ReadOnly, new Func<hax, BindingValue>(this.GetValue), null);
    }
    private BindingValue GetValue(hax element)
    {
        return fazb(element.cdcw());
    }
}

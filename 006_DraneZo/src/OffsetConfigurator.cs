/*
 * Binds three attributes of an OffsetElement2 (In1, Dx and Dy) under a labelled section. Each is
 * read through a lambda that converts the node with ValueConverter.cill and then cilj, and a
 * missing node gives a null value.
 */
using System;

internal sealed class OffsetConfigurator : BindingBase<OffsetElement2>
{
    public override string Label
    {
        get { return StringTable.xmn(-74620715); }
    }

    public override string Section
    {
        get { return StringTable.xmn(-74615675); }
    }

    protected override void Configure(BindingContext<OffsetElement2>.PropertyBuilder reg)
    {
        var reg2 = reg;
        reg2.fazh(StringTable.xmn(-74618040), ValueKind.Attribute, target => ConvertNode(target.In1), null);
        reg2.fazh(StringTable.xmn(-74617152), ValueKind.Attribute, target => ConvertNode(target.Dx), null);
        reg2.fazh(StringTable.xmn(-74617095), ValueKind.Attribute, target => ConvertNode(target.Dy), null);
    }

    /// <summary>
    /// A null node returns null here, so cill is only called with a node that is present.
    /// </summary>
    private BindingValue ConvertNode(DomNode2 node)
    {
        if (node == null)
        {
            return null;
        }
        return ValueConverter.cill(node, bybm()).cilj();
    }
}

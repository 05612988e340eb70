/*
 * Binds seven attributes of a PositionedElement: both unit settings, X and Y, Width and Height,
 * and Href. Each is read through a lambda that converts the node with ValueConverter.cill and then
 * cilj. Section uses the same StringTable key as OffsetConfigurator.
 */
using System;

internal sealed class ShapeConfigurator : BindingBase<PositionedElement>
{
    public override string Label
    {
        get { return StringTable.xmn(-74620399); }
    }

    public override string Section
    {
        get { return StringTable.xmn(-74615675); }
    }

    protected override void Configure(BindingContext<PositionedElement>.PropertyBuilder reg)
    {
        var reg2 = reg;
        // Every registration here passes null as its last argument, as OffsetConfigurator's
        // registrations do.
        reg2.fazh(StringTable.xmn(-74620360), ValueKind.Attribute, target => ConvertNode(target.FilterUnits), null);
        reg2.fazh(StringTable.xmn(-74620370), ValueKind.Attribute, target => ConvertNode(target.PrimitiveUnits), null);
        reg2.fazh(StringTable.xmn(-74897088), ValueKind.Attribute, target => ConvertNode(target.X), null);
        reg2.fazh(StringTable.xmn(-74897035), ValueKind.Attribute, target => ConvertNode(target.Y), null);
        reg2.fazh(StringTable.xmn(-74902733), ValueKind.Attribute, target => ConvertNode(target.Width), null);
        reg2.fazh(StringTable.xmn(-74903229), ValueKind.Attribute, target => ConvertNode(target.Height), null);
        reg2.fazh(StringTable.xmn(-74943696), ValueKind.Attribute, target => ConvertNode(target.Href), null);
    }

    /// <summary>
    /// Returns null for an absent node. Otherwise it passes the node and bybm() to cill, and cilj
    /// turns the result into the BindingValue.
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

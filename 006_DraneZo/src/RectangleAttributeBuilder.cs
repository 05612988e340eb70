using System;

/// <summary>
/// Binds five read-only node attributes; each absent node reaches the script as null.
/// </summary>
internal sealed class RectangleAttributeBuilder : BindingBase<qim>
{
    public override string ElementName()
    {
        return StringTable.xmn(-74620333);
    }
    protected override void DefineAttributes(BindingContext<qim>.PropertyBuilder builder)
    {
        builder.fazh(StringTable.xmn(-74897088), ValueKind.ReadOnly, new Func<qim, BindingValue>(this.GetX), null);
        builder.fazh(StringTable.xmn(-74897035), ValueKind.ReadOnly, new Func<qim, BindingValue>(this.GetY), null);
        builder.fazh(StringTable.xmn(-74902733), ValueKind.ReadOnly, new Func<qim, BindingValue>(this.GetWidth), null);
        // Height uses an inline delegate but follows the same rule as the other getters: null
        // stays null, otherwise the node is converted.
        builder.fazh(StringTable.xmn(-74903229), ValueKind.ReadOnly, delegate (qim element)
        {
            DomNode2 height = element.Height;
            return height != null ? ValueConverter.cill(height, bybm()).cilj() : null;
        }, null);
        builder.fazh(StringTable.xmn(-74620306), ValueKind.ReadOnly, new Func<qim, BindingValue>(this.GetResult), null);
    }
    private BindingValue GetX(qim element)
    {
        DomNode2 value = element.X;
        if (value == null)
        {
            // A missing node is returned as null without being converted.
            return null;
        }
        return ValueConverter.cill(value, bybm()).cilj();
    }
    private BindingValue GetY(qim element)
    {
        DomNode2 value = element.Y;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.cill(value, bybm()).cilj();
    }
    private BindingValue GetWidth(qim element)
    {
        DomNode2 value = element.Width;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.cill(value, bybm()).cilj();
    }
    private BindingValue GetResult(qim element)
    {
        DomNode2 value = element.Result;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.cill(value, bybm()).cilj();
    }
}

/*
 * Exposes six properties of a jem target as read-only bindings: X, Y, Width, Height,
 * PreserveAspectRatio and Href. Each getter reads one property and returns null when it is null.
 * Otherwise it wraps the value through ValueConverter.cill with bybm(), then cilj(). No setter is
 * registered, so values can only be read here.
 */
using DraneZo;

internal sealed class ImageBinding : BindingBase<jem>
{
    public override string AttributeName() => StringTable.xmn(-74619838);
    public override string AttributeNamespace() => StringTable.xmn(-74616705);

    protected override void BindProperties(BindingContext<jem>.PropertyBuilder builder)
    {
        // Each key is tied to its getter only by this pairing, so swapping two delegates here
        // would return the wrong property under a name.
        builder.fazh(StringTable.xmn(-74897088), ValueKind.ReadOnly, GetX, null);
        builder.fazh(StringTable.xmn(-74897035), ValueKind.ReadOnly, GetY, null);
        builder.fazh(StringTable.xmn(-74902733), ValueKind.ReadOnly, GetWidth, null);
        builder.fazh(StringTable.xmn(-74903229), ValueKind.ReadOnly, GetHeight, null);
        builder.fazh(StringTable.xmn(-74620477), ValueKind.ReadOnly, GetPreserveAspectRatio, null);
        builder.fazh(StringTable.xmn(-74943696), ValueKind.ReadOnly, GetHref, null);
    }

    private BindingValue GetX(jem target)
    {
        var result = target.X;
        if (result == null)
        {
            // Returning early means ValueConverter.cill is never called with null, and a missing X
            // reaches the caller as null.
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue GetY(jem target)
    {
        var result = target.Y;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue GetWidth(jem target)
    {
        var result = target.Width;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue GetHeight(jem target)
    {
        var result = target.Height;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue GetPreserveAspectRatio(jem target)
    {
        var result = target.PreserveAspectRatio;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue GetHref(jem target)
    {
        // Href goes through the same conversion as the numeric values; nothing here resolves or
        // checks it.
        var result = target.Href;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.cill(result, bybm()).cilj();
    }
}

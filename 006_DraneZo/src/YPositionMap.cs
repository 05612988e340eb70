/*
 * Exposes one read-write Y coordinate of an element as a float script property.
 */
using System;

internal sealed class YPositionMap : StylePropertyGroupBase<YPositionElement>
{
    public override string ElementName()
    {
        return ResourceStrings.GetString(990701109);
    }

    public override string NamespaceUri()
    {
        return ResourceStrings.GetString(990702064);
    }

    protected override void DefineProperties(PropertyCollectionBase<YPositionElement>.PropertyRegistrar a)
    {
        a.AddProperty(ResourceStrings.GetString(990437339), ValueKind.ReadWrite, GetY, SetY);
    }

    private CssValue GetY(YPositionElement a)
    {
        return WrapValue(a.Y);
    }

    private void SetY(YPositionElement a, CssValue b)
    {
        // The value is converted, not cast, so an integer 3 or the string "3.5" both become
        // floats; text is parsed with the current culture, and non-numeric text throws
        // FormatException.
        a.Y = (float)Convert.ChangeType(b.GetPrimitiveValue(), typeof(float));
    }
}

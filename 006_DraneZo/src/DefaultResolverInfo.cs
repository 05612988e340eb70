/// <summary>
/// Describes a non-inherited property of kind OutlineColor, keyed by a decoded name, whose initial
/// value is the palette's initial color. ResolveValue maps a null or InvertColor default to that
/// initial color and maps CurrentColor to the element's computed Color property. Every other
/// default is passed unchanged to the base resolver.
/// </summary>
internal sealed class DefaultResolverInfo : NamedColorParser
{
    public override string GetKeyName()
    {
        return StringDecoder2.DecodeString(1580725482);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.OutlineColor;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.InitialColor;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 defaultValue, int depth)
    {
        if (defaultValue == null || ValueCatalog.Palette.InvertColor == defaultValue)
            defaultValue = ValueCatalog.Palette.InitialColor;
        else if (ValueCatalog.Palette.CurrentColor == defaultValue)
        {
            return engine.ComputeValue(element, boundary, engine.GetPropertyIndex(ValueKind2.Color));
        }

        return base.ResolveValue(element, engine, boundary, declaration, defaultValue, depth);
    }
}

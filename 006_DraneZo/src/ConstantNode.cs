/// <summary>
/// Style property handler with a fixed decoded key name and value kind 62 that starts from
/// Palette.agps. When resolving, a null value, agps or afpb is replaced by the value the engine
/// computes for the same element and boundary at the property index of kind 76. Any other value
/// goes to NamedColorParser.
/// </summary>
sealed class ConstantNode : NamedColorParser
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580692241);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return (ValueKind2)62;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return false;
    }

    
    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.agps;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        if (value == null || ValueCatalog.Palette.agps == value || ValueCatalog.Palette.afpb == value)
        {
            return engine.ComputeValue(element, boundary, engine.GetPropertyIndex((ValueKind2)76));
        }

        return base.ResolveValue(element, engine, boundary, declaration, value, index);
    }
}

/// <summary>
/// Describes one style property: its key name, its value kind, that it is not inherited, its
/// initial value and its allowed values. When resolving, an Auto value becomes Primary, and every
/// other value goes to the base resolver.
/// </summary>
sealed class ComplexOperatorSpec : NamedValueParser
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580692076);
    }
    
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.p10;
    }
    
    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Primary;
    }

    public override Registry2<CssValue3> GetAllowedValues()
    {
        return ValueCatalog.Lookups.Sets.Allowed;
    }

    public override CssValue3 ResolveValue(Element6 a, StyleEngine b, TextBoundary c, CssStyleDeclaration d, CssValue3 e, int f)
    {
        if (e == ValueCatalog.Palette.Auto)
        {
            return ValueCatalog.Palette.Primary;
        }
        return base.ResolveValue(a, b, c, d, e, f);
    }
}

/// <summary>
/// Defines a non-inherited column rule color whose initial value is black. A missing, inherit or
/// currentColor value resolves to the element's computed color, and any other value goes to the
/// base parser.
/// </summary>
internal sealed class EmptyRunHandler : NamedColorParser
{
    public override string GetKeyName() => StringDecoder2.GetString(1580378882);

    public override ValueKind2 GetValueType() => ValueKind2.ColumnRuleColor;

    public override bool IsInherited() => false;

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Black;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        if (value == null ||
            value == ValueCatalog.Palette.Inherit ||
            value == ValueCatalog.Palette.CurrentColor)
            return engine.ComputeValue(element, boundary, engine.GetPropertyIndex(ValueKind2.Color));

        return base.ResolveValue(element, engine, boundary, declaration, value, index);
    }
}

/*
 * Describes a non-inherited outline-color property whose initial value is currentColor. When there
 * is no value or the value is currentColor, the element's computed color property is returned. Any
 * other value is left to the named-color base class.
 */
using System.Text;

internal sealed class NullOperandSpec : NamedColorParser
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580376957);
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
        return ValueCatalog.Palette.CurrentColor;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        if (value == null || ValueCatalog.Palette.CurrentColor == value)
        {
            return engine.ComputeValue(element, boundary, engine.GetPropertyIndex(ValueKind2.Color));
        }

        return base.ResolveValue(element, engine, boundary, declaration, value, index);
    }
}

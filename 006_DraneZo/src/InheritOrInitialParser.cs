/// <summary>
/// Handles a border color property whose initial value is currentColor. When resolving, a missing,
/// currentColor or auto value takes the element's computed color property. Any other value goes to
/// the base class resolution.
/// </summary>
internal sealed class InheritOrInitialParser : NamedColorParser {
    public override string GetKeyName() {
        return StringDecoder2.GetString(1580691628);
    }
    public override ValueKind2 GetValueType() {
        return ValueKind2.BorderColor;
    }
    public override bool IsInherited() {
        return false;
    }
    public override CssValue3 GetInitialValue() {
        return ValueCatalog.Palette.CurrentColor;
    }
    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int depth) {
        // The references are compared for identity, so only these exact catalog instances are
        // substituted.
        if (value == null || (CssValue3)ValueCatalog.Palette.CurrentColor == value || (CssValue3)ValueCatalog.Palette.Auto == value) {
            return engine.ComputeValue(element, boundary, engine.GetPropertyIndex(ValueKind2.Color));
        }
        return base.ResolveValue(element, engine, boundary, declaration, value, depth);
    }
}

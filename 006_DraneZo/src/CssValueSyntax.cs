/// <summary>
/// Defines a property under the key "_" whose value is a list of at most two computed items. The
/// property is not inherited, and its initial list holds a single palette entry.
/// </summary>
internal sealed class CssValueSyntax : ValueParserBase {
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName() {
        return "_";
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType() {
        return ValueKind2.ValueList;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited() {
        return false;
    }
    public override CssValue3 GetInitialValue() {
        return new CssValueList(new CssValue3[]{ValueCatalog.Palette.Standard2});
    }
    public override CssValue3 ComputeValue(IMeasurement cssValue, StyleEngine resolver) {
        CssValueList values = new CssValueList();
        // Follows the linked measurements through Floor and computes each item with the base
        // rules. A third item causes the whole value to be rejected.
        while (cssValue != null) {
            values.AddItem(base.ComputeValue(cssValue, resolver));
            cssValue = cssValue.Floor();
        }
        if (values.Length > 2) {
            throw CharUtils.DuplicateName(values.CSSText);
        }
        return values;
    }
    public override CssValue3 ResolveValue(Element6 parentStyle, StyleEngine resolver, TextBoundary ruleUnits, CssStyleDeclaration request, CssValue3 result, int dpi) {
        CssValueList values = (CssValueList)result;
        // A one-item list gets its item appended before base resolution, so [a] becomes [a, a].
        // The list passed in is modified in place.
        if (values.Length == 1) {
            values.AddItem(values[0]);
        }
        return base.ResolveValue(parentStyle, resolver, ruleUnits, request, values, dpi);
    }
}

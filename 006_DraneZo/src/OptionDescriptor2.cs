/// <summary>
/// Describes an inherited colour option. Its single keyword maps to the palette's initial value,
/// which is also the option's initial value. During resolution, that initial value is replaced by
/// the palette's Standard2 value, and every other value goes to the base resolver.
/// </summary>
internal sealed class OptionDescriptor2 : ResolverBase4 {
    /// <summary>
    /// Static and built once in the static constructor, so all instances share this keyword table.
    /// </summary>
    private static Registry2<CssValue3> keywords;
    static OptionDescriptor2() {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.Initial);
    }
    public override string GetKeyName() {
        return StringDecoder2.GetString(1580724309);
    }
    public override ValueKind2 GetValueType() {
        return ValueKind2.ColorOption;
    }
    public override bool Inherited {
        get { return true; }
    }
    public override CssValue3 GetInitialValue() {
        return ValueCatalog.Palette.Initial;
    }
    public override Registry2<CssValue3> GetKeywords() {
        return keywords;
    }
    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index) {
        // Only the initial palette value is substituted here; keyword lookup and other values
        // follow the base resolution.
        if (value == (CssValue3)ValueCatalog.Palette.Initial) {
            return ValueCatalog.Palette.Standard2;
        }
        return base.ResolveValue(element, engine, boundary, declaration, value, index);
    }
}

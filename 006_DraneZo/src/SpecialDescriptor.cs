/// <summary>
/// Describes an inherited style value whose initial value is ValueCatalog.Palette.Default. Its
/// keyword registry maps one keyword to that same value.
/// </summary>
internal sealed class SpecialDescriptor : ResolverBase4 {
    private static Registry2<CssValue3> keywords;
    /// <summary>
    /// The registry is built once by the static constructor, and the same instance is returned to
    /// every caller of GetKeywords.
    /// </summary>
    static SpecialDescriptor() {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Default);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName() {
        return StringDecoder2.GetString(1580381611);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType() {
        return ValueKind2.Special;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited() {
        return true;
    }
    public override CssValue3 GetInitialValue() {
        return ValueCatalog.Palette.Default;
    }
    public override Registry2<CssValue3> GetKeywords() {
        return keywords;
    }
}

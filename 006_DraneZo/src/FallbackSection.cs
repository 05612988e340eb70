/// <summary>
/// Configuration element whose name comes from the string table, that creates fresh instances of
/// itself and depends on the default formatter's section.
/// </summary>
internal sealed class FallbackSection : BaseElement2 {
    internal override ConfigNode2 CreateInstance() {
        return new FallbackSection();
    }
    internal static string DefaultLabel() {
        return StringTable5.Lookup(-844424580);
    }
    internal override string GetElementName() {
        return DefaultLabel();
    }
    internal override string[] GetDependencies() {
        return new string[]{DefaultFormatter.GetDefaultName()};
    }
}

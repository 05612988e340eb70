/// <summary>
/// Descriptor for symbol values: visible, of kind Symbol, with a display name from the string table
/// and the registry's default symbol style.
/// </summary>
internal sealed class SymbolDescriptor : ColorValueBase
{
    public override string GetDisplayName()
    {
        return StringTable5.Lookup(-844952188);
    }
    public override ValueKind3 GetNodeKind()
    {
        return ValueKind3.Symbol;
    }
    public override bool IsHidden()
    {
        return false;
    }
    public override CssValue GetDefaultStyle()
    {
        return Registry6.Defaults.SymbolStyle;
    }
}

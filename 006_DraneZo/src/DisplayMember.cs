/// <summary>
/// Describes one parser property: its key name comes from StringDecoder2, its kind is Display, it
/// is not inherited, and its initial value is ValueCatalog.Palette.Standard2.
/// </summary>
internal sealed class DisplayMember : ValueParserBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580717644);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Display;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return false;
    }
    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Standard2;
    }
}

/// <summary>
/// Describes an inherited, color-valued property whose key name comes from StringDecoder2 and whose
/// initial value is Palette.Black.
/// </summary>
internal sealed class ProfileDescriptor : KeywordParser
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580674877);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Color;
    }

    public override bool IsInherited()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Black;
    }
}

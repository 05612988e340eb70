/// <summary>
/// Describes one style property: its key name, its value kind, that it is not inherited and its
/// initial value.
/// </summary>
sealed class OperatorSpec : ValueParserBase
{

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580719855);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.wingdings;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Standard2;
    }
}

/// <summary>
/// Keyword property whose initial value is Standard2.
/// </summary>
internal sealed class OptionalDescriptor : ValueParserBase
{
    public override string GetKeyName() => StringDecoder2.GetString(1580719866);

    public override ValueKind2 GetValueType() => ValueKind2.Keyword;

    public override bool __n9d64a99af659c8417d6daca9() => false;

    public override CssValue3 GetInitialValue() => ValueCatalog.Palette.Standard2;
}

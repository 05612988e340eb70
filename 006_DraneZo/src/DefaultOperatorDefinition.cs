/// <summary>
/// Describes a non-inherited property of kind Operator with a single keyword registered. That
/// keyword maps to ValueCatalog.Palette.Normal, which is also the initial value. The keyword table
/// is built once in the static constructor and shared by every instance.
/// </summary>
internal sealed class DefaultOperatorDefinition : IdentifierValueParserBase
{
    private static readonly Registry2<CssValue3> keywords;

    static DefaultOperatorDefinition()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.Normal);
    }

    public override string GetKeyName() => StringDecoder2.GetString(1580726249);

    public override ValueKind2 GetValueType() => ValueKind2.Operator;

    public override bool IsInherited() => false;

    public override CssValue3 GetInitialValue() => ValueCatalog.Palette.Normal;

    public override Registry2<CssValue3> GetKeywords() => keywords;
}

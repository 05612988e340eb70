/// <summary>
/// Describes an inherited, keyword-valued CSS property whose name comes from the string table. A
/// static lookup, filled once in the static constructor with three string-table names mapped to
/// keywords, is shared by every instance and returned as the same object by GetValues. The default
/// value is the first keyword added.
/// </summary>
internal sealed class ValueTypeMap : EntryProvider
{
    private static Lookup<CssValue> values;

    static ValueTypeMap()
    {
        values = new Lookup<CssValue>();
        values.Add(StringTable2.Get(936798065), CssValues.Keywords.DefaultKeyword);
        values.Add(StringTable2.Get(936694592), CssValues.Keywords.SecondKeyword);
        values.Add(StringTable2.Get(936677407), CssValues.Keywords.ThirdKeyword);
    }

    public override string GetName()
    {
        return StringTable2.Get(936649797);
    }

    public override CssValueType GetKind()
    {
        return CssValueType.KeywordProperty;
    }

    public override bool IsInherited()
    {
        return true;
    }

    public override CssValue GetDefaultValue()
    {
        return CssValues.Keywords.DefaultKeyword;
    }

    public override Lookup<CssValue> GetValues()
    {
        return values;
    }
}

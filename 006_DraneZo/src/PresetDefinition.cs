/// <summary>
/// Describes a non-inherited property of kind Preset with a single keyword mapped to None. Its
/// initial value is Standard2, which is not in that keyword table. The table is built once
/// statically and shared by every instance.
/// </summary>
internal sealed class PresetDefinition : ResolverBase4
{
    private static readonly Registry2<CssValue3> keywords;

    static PresetDefinition()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.None);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580379894);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Preset;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Standard2;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}

using System.Runtime.CompilerServices;

/// <summary>
/// Maps two named values to palette entries; the value is not inherited and starts as Primary.
/// </summary>
internal sealed class PropertyMap2 : NamedValueParser
{
    private static Registry2<CssValue3> values;

    /// <summary>
    /// Built once in the static constructor and shared by all instances through GetValueMap.
    /// </summary>
    static PropertyMap2()
    {
        values = new Registry2<CssValue3>();
        values.Add(StringDecoder2.GetString(1580697898), ValueCatalog.Palette.Primary);
        values.Add(StringDecoder2.GetString(1580719880), ValueCatalog.Palette.Secondary);
    }

    [SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580695103);
    }

    [SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Enumerated;
    }

    [SpecialName]
    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Primary;
    }

    public override Registry2<CssValue3> GetValueMap()
    {
        return values;
    }
}

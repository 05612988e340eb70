/// <summary>
/// Describes a property whose value is a named colour, starts at the default palette colour and
/// does not allow complex glyphs. The static constructor fills one registry, shared by all
/// instances, that maps two encoded names to the default and alternate palette values.
/// </summary>
internal sealed class NamedColorTable : NamedValueParser
{
    private static Registry2<CssValue3> _namedValues;

    static NamedColorTable()
    {
        _namedValues = new Registry2<CssValue3>();
        _namedValues.Register(StringDecoder2.GetString(1580412174), ValueCatalog.Palette.Default);
        _namedValues.Register(StringDecoder2.GetString(1580412180), ValueCatalog.Palette.Alternate);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580379708);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.NamedColor;
    }

    public override bool CanContainComplexGlyphs()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Default;
    }

    public override Registry2<CssValue3> GetNamedValues()
    {
        return _namedValues;
    }
}

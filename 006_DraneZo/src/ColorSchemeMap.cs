/// <summary>
/// Maps a fixed set of identifier keys to palette values for one property, and reports the key
/// name, value kind and initial value that callers ask of the parser. A single static registry is
/// filled once when the type is first used, is shared by every instance, and is returned as is by
/// __nfadff5bf2873f82e5cdd3424.
/// </summary>
internal sealed class ColorSchemeMap : IdentifierValueParserBase
{
    private static Registry2<CssValue3> values;

    static ColorSchemeMap()
    {
        // Seventeen pairs are added. The first pair's value, afnf, is also what GetInitialValue
        // returns, so the default is always one of the registered values.
        values = new Registry2<CssValue3>();
        values.fauj(@"nbsp", ValueCatalog.Palette.afnf);
        values.fauj(@"a1", ValueCatalog.Palette.afrv);
        values.fauj(@"a2", ValueCatalog.Palette.afrw);
        values.fauj(@"a3", ValueCatalog.Palette.afrx);
        values.fauj(@"a4", ValueCatalog.Palette.afry);
        values.fauj(@"a5", ValueCatalog.Palette.afrz);
        values.fauj(@"a28", ValueCatalog.Palette.afsa);
        values.fauj(@"a29", ValueCatalog.Palette.afsb);
        values.fauj(@"a30", ValueCatalog.Palette.afsc);
        values.fauj(@"a32", ValueCatalog.Palette.afsd);
        values.fauj(@"a35", ValueCatalog.Palette.afse);
        values.fauj(@"a36", ValueCatalog.Palette.afsf);
        values.fauj(@"a37", ValueCatalog.Palette.afsg);
        values.fauj(@"a38", ValueCatalog.Palette.afsh);
        values.fauj(@"a43", ValueCatalog.Palette.afsi);
        values.fauj(@"a44", ValueCatalog.Palette.afsj);
        values.fauj(@"a45", ValueCatalog.Palette.afsk);
    }

    public override string GetKeyName()
    {
        return @"SOME_SPACEINFOS";
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Underscore;
    }

    public override bool __n9d64a99af659c8417d6daca9()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.afnf;
    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return values;
    }
}

/*
 * Describes one keyword-valued property with a fixed name, the keyword kind, an initial value and
 * a shared table of five accepted keywords, each mapped to a Palette value from ValueCatalog.
 */
using System.Runtime.CompilerServices;


internal sealed class KeyMapping3 : NamedValueParser

{

    private static Registry2<CssValue3> values;

    static KeyMapping3()

    {

        // Built once per type in the static constructor; every instance returns this same
        // registry, so anything added to it is seen by all callers.
        values = new Registry2<CssValue3>();

        values.fauj(StringDecoder2.GetString(1580454507), ValueCatalog.Palette.agql);

        values.fauj(StringDecoder2.GetString(1580410968), ValueCatalog.Palette.agqk);

        values.fauj(StringDecoder2.GetString(1580454572), ValueCatalog.Palette.afoj);

        values.fauj(StringDecoder2.GetString(1580454583), ValueCatalog.Palette.agqm);

        values.fauj(StringDecoder2.GetString(1580410987), ValueCatalog.Palette.agqn);

    }

    [SpecialName]

    public override string GetKeyName()

    {

        return StringDecoder2.GetString(1580379130);

    }

    [SpecialName]

    public override ValueKind2 GetValueType()

    {

        return ValueKind2.Keyword;

    }

    [SpecialName]

    public override bool __n9d64a99af659c8417d6daca9()

    {

        return true;

    }

    public override CssValue3 GetInitialValue()

    {

        // Also the first entry registered in the static constructor.
        return ValueCatalog.Palette.agql;

    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()

    {

        return values;

    }
}

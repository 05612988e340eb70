/*
 * Describes a named-set value kind: a fixed name from StringDecoder2, category NamedSet, the
 * overridden flag true, and a shared registry built once in the static constructor.
 */
using System;

internal sealed class NamedSetDescriptor : NamedValueParser
{
    private static Registry2<CssValue3> values;
    static NamedSetDescriptor()
    {
        values = new Registry2<CssValue3>();
        // Four keys map to palette entries; the first, afnf, is also the value DefaultValue
        // returns.
        values.fauj(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.afnf);
        values.fauj(StringDecoder2.GetString(1580411365), ValueCatalog.Palette.agqe);
        values.fauj(StringDecoder2.GetString(1580411302), ValueCatalog.Palette.agqh);
        values.fauj(StringDecoder2.GetString(1580411313), ValueCatalog.Palette.agqi);
    }

    public override String Name()
    {
        return StringDecoder2.GetString(1580378963);
    }
public override ValueKind2 Category()
    {
        return ValueKind2.NamedSet;
    }
public override bool __n9d64a99af659c8417d6daca9()
    {
        return true;
    }
public override CssValue3 DefaultValue()
    {
        return ValueCatalog.Palette.afnf;
    }
public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return values;
    }
}

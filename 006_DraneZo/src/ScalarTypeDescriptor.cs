/*
 * Describes the scalar value kind: a fixed name from StringDecoder2, category Scalar, the
 * overridden flag true, and default Palette.afmz.
 */
using System;

internal sealed class ScalarTypeDescriptor : TypedValueReader
{
    public override String Name()
    {
        return StringDecoder2.GetString(1580655398);
    }
public override ValueKind2 Category()
    {
        return ValueKind2.Scalar;
    }
public override bool __n9d64a99af659c8417d6daca9()
    {
        return true;
    }
public override CssValue3 DefaultValue()
    {
        return ValueCatalog.Palette.afmz;
    }
}

/*
 * Describes a keyword-valued property with its name from StringDecoder2 and a palette entry as its
 * initial value; ComputeValue is not overridden here.
 */
using System.Runtime.CompilerServices;

internal sealed class KeywordDescriptor2 : TypedValueReader
{
    [SpecialName]
    public override string GetName()
    {
        return StringDecoder2.GetString(1580380125);
    }

    [SpecialName]
    public override ValueKind2 GetUnitKind()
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
        return ValueCatalog.Palette.afmz;
    }
}

/*
 * Supplies fixed metadata to CssValueReader: a decoded key name, a ValueKind2 cast from 220, true
 * for __n9d64a99af659c8417d6daca9, and ValueCatalog.Palette.afnj as initial value. A static
 * registry is filled once with two decoded keys, the first paired with that initial value.
 */
using System.Runtime.CompilerServices;

internal sealed class PrimaryTokenKind : CssValueReader
{
    private static Registry2<CssValue3> registry;

    [SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580378207);
    }

    [SpecialName]
    public override ValueKind2 GetValueType()
    {
        return (ValueKind2)220;
    }

    [SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.afnj;
    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return registry;
    }

    /// <summary>
    /// Runs once per type before first use, so all instances return the same registry object.
    /// </summary>
    static PrimaryTokenKind()
    {
        registry = new Registry2<CssValue3>();
        registry.fauj(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.afnj);
        registry.fauj(StringDecoder2.GetString(1580409059), ValueCatalog.Palette.afyo);
    }
}

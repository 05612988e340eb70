/*
 * Supplies overrides for one property: GetKind returns IPropertyKey.Speak, IsEnabledByDefault
 * returns true, and the value map, filled once by the static constructor, holds one entry whose
 * value, cky.clf.beil, is also what GetDefaultValue returns.
 */
using System.Runtime.CompilerServices;

internal sealed class AltKindMapping : oza
{
    private static rur<ICssValue> valueMap;

    static AltKindMapping()
    {
        AltKindMapping.valueMap = new rur<ICssValue>();
        AltKindMapping.valueMap.fajw(StringTable.gike(-259920269), cky.clf.beil);
    }

    [SpecialName]
    public override string GetTypeName()
    {
        return StringTable.gike(-259927039);
    }

    [SpecialName]
    public override IPropertyKey GetKind()
    {
        return IPropertyKey.Speak;
    }

    [SpecialName]
    public override bool IsEnabledByDefault()
    {
        return true;
    }

    public override ICssValue GetDefaultValue()
    {
        return cky.clf.beil;
    }

    public override rur<ICssValue> GetValueMap()
    {
        return AltKindMapping.valueMap;
    }
}

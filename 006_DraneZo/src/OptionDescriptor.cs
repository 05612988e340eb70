/*
 * Describes an inheritable option-valued property whose key name is decoded at call time. A
 * registry, built once in the static constructor, maps two decoded keywords to the Primary and
 * Secondary palette values. Primary is the initial value.
 */
using System;

internal sealed class OptionDescriptor : ResolverBase4
{
    private static Registry2<CssValue3> _fmtMap;
    static OptionDescriptor()
    {
        _fmtMap = new Registry2<CssValue3>();
        _fmtMap.Register(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.Primary);
        _fmtMap.Register(StringDecoder2.GetString(1580467970), ValueCatalog.Palette.Secondary);
    }

    public override String GetKeyName() { return StringDecoder2.GetString(1580378660); }

    public override ValueKind2 GetValueType() { return ValueKind2.Option; }
    public override bool IsInheritable() { return true; }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Primary;
    }

    public override Registry2<CssValue3> GetValueMap()
    {
        return _fmtMap;
    }
}

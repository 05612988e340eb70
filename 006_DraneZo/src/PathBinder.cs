/*
 * Exposes PathLength of PathElement as read-only, plus two callables. One returns fazb of ejyu().
 * The other converts its first argument to float and returns the converted result of ejyv.
 */
using System;

internal sealed class PathBinder : BindingBase<PathElement>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string LocalName() { return StringTable.xmn(-74615765); }

    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() { return StringTable.xmn(-74616705); }

    protected override void RegisterProperties(BindingContext<PathElement>.PropertyBuilder desc)
    {
        desc.fazh(StringTable.xmn(-74619477), ValueKind.Read, (element) => { var val = element.PathLength; return val != null ? ValueConverter.cill(val, bybm()).cilj() : null; }, null);
        desc.fazg(StringTable.xmn(-74619432), (element, args) => { var val = element.ejyu(); return fazb(val); });
        // args[0] is read through abcg, not through abdk as the property setters do. A null result
        // from ejyv yields null instead of going through ValueConverter.
        desc.fazg(StringTable.xmn(-74619443), (element, args) => { var val = (float)Convert.ChangeType(args[0].abcg(), typeof(float)); var val1 = element.ejyv(val); return val1 != null ? ValueConverter.cill(val1, bybm()).cilj() : null; });
    }
}

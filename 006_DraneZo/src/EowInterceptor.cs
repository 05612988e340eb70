/*
 * Extends InterceptorBase with ValueProxy as its store type. RegisterDefaults passes six
 * StringTable lookups to eulc, each in StoreMode.Shared.
 */
using System;

internal sealed class EowInterceptor : InterceptorBase
{
    private static readonly Type storeType;

    /// <summary>
    /// The static constructor resolves the type once, and StoreType returns it to every instance.
    /// </summary>
    static EowInterceptor()
    {
        storeType = typeof(ValueProxy);
    }

    public override void RegisterDefaults()
    {
        // The second, fifth and sixth keys also appear in MisInterceptor. The other three are
        // specific to this class.
        eulc(StringTable.wvf(-1067626169), StoreMode.Shared);
        eulc(StringTable.wvf(-1067626190), StoreMode.Shared);
        eulc(StringTable.wvf(-1068251771), StoreMode.Shared);
        eulc(StringTable.wvf(-1067626156), StoreMode.Shared);
        eulc(StringTable.wvf(-1068339528), StoreMode.Shared);
        eulc(StringTable.wvf(-1067626137), StoreMode.Shared);
    }

    public override Type StoreType
    {
        get { return storeType; }
    }

    protected override Type ContractType
    {
        get { return TypeRegistry.civn; }
    }
}

/*
 * Has the same shape as EowInterceptor but uses ObjectProxy as its store type and a partly
 * different set of six StringTable keys, each passed to eulc with StoreMode.Shared.
 */
using System;

internal sealed class MisInterceptor : InterceptorBase
{
    private static readonly Type storeType;

    static MisInterceptor()
    {
        storeType = typeof(ObjectProxy);
    }

    public override void RegisterDefaults()
    {
        // Only the first, third and fourth keys differ from EowInterceptor's list.
        eulc(StringTable.wvf(-1067625636), StoreMode.Shared);
        eulc(StringTable.wvf(-1067626190), StoreMode.Shared);
        eulc(StringTable.wvf(-1067582512), StoreMode.Shared);
        eulc(StringTable.wvf(-1067626123), StoreMode.Shared);
        eulc(StringTable.wvf(-1068339528), StoreMode.Shared);
        eulc(StringTable.wvf(-1067626137), StoreMode.Shared);
    }

    public override Type StoreType
    {
        get { return storeType; }
    }

    /// <summary>
    /// Returns the same TypeRegistry.civn as EowInterceptor.
    /// </summary>
    protected override Type ContractType
    {
        get { return TypeRegistry.civn; }
    }
}

/// <summary>
/// Combines IVariableStore and vts, and adds generic map access and raw data access.
/// </summary>
interface IMutableDataStore : IVariableStore, vts
{
    object GetMap<TKey, TValue>();
    object GetData();
}

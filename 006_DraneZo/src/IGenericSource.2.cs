/// <summary>
/// Combines IProxyBase and IScriptValues with a generic Clone, a readiness check and a count.
/// </summary>
internal interface IGenericSource : IProxyBase, IScriptValues
{
    object Clone<T>();

    bool IsReady();

    int GetCount();
}

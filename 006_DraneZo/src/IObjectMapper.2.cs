internal interface IObjectMapper : IProxyBase, IScriptValues
{
    /// <summary>
    /// Generic in key and value types, yet it returns object, so callers cast the result.
    /// </summary>
    object CreateMap<TKey, TValue>();
    object CreateObject();
}

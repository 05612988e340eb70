/// <summary>
/// Script-value proxy offering generic service lookup returned as object, availability and a
/// description.
/// </summary>
internal interface IServiceHost : IProxyBase, IScriptValues
{
    object GetService<T>();
    bool IsAvailable();
    string GetDescription();
}

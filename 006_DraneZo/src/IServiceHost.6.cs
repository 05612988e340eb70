/// <summary>
/// GetService&lt;T&gt; returns object rather than T, so callers have to cast the result.
/// </summary>
internal interface IServiceHost : IInjectable, IConfigurable2
{
    object GetService<T>();
    bool IsReady();
    string GetKey();
}

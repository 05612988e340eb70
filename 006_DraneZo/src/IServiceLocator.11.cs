/// <summary>
/// Service locator whose CreateInstance&lt;T&gt; returns object, so callers must cast the result;
/// IsReady reports readiness.
/// </summary>
internal interface IServiceLocator : IScriptValueAccessor, IServiceBase
{
    object CreateInstance<T>();

    bool IsReady();
}

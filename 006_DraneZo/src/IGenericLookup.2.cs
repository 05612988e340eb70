/// <summary>
/// Lookup&lt;T&gt; returns object, not T, so callers must cast the result.
/// </summary>
internal interface IGenericLookup : IScriptEvaluator, IDataMap
{
    object Lookup<T>();
}

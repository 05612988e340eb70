/// <summary>
/// Script object that can be asked for a value by type argument and reports readiness.
/// </summary>
internal interface IScriptable : IScriptObject, IExpressionEvaluator {
    object GetValue<T>();
    bool IsReady();
}

/// <summary>
/// Evaluable source that creates an object from a type parameter, returned as object, and reports
/// whether it is ready and a count.
/// </summary>
internal interface IObjectSource : IEvaluable, IExpressionEvaluator
{
    object Create<T>();
    bool IsReady();
    int GetCount();
}

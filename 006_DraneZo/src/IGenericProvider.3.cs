/// <summary>
/// Combines fnt and expression evaluation with a generic lookup that returns object for T.
/// </summary>
internal interface IGenericProvider : fnt, IExpressionEvaluator {
    object GetValue<T>();
}

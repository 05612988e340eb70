/// <summary>
/// Evaluates a BindingKey into a result holder, and Bind returns another IEvaluator.
/// </summary>
internal interface IEvaluator
{
    bool Evaluate(BindingKey key, ValueHolder26<object> result);

    IEvaluator Bind(BindingKey key, object value);
}

/// <summary>
/// Expression evaluator that returns a value selected by the type argument T.
/// </summary>
internal interface IValueProvider : fnt, IExpressionEvaluator
{
	object GetValue<T>();
}

/// <summary>
/// Evaluates an expression of type hey into an IKeyedSetter.
/// </summary>
internal interface IEvaluator
{
	IKeyedSetter Evaluate(hey expression);
}

/// <summary>
/// Converts a TInput into a Tolerance of TOutput and also acts as an expression evaluator.
/// </summary>
internal interface IConverter3<TInput, TOutput> : aaar, fnt, IExpressionEvaluator
{
	Tolerance<TOutput> Convert(TInput input);
}

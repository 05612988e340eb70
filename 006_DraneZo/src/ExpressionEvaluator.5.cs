/// <summary>
/// Abstract evaluator whose only member computes a result from a scope, options and context.
/// </summary>
internal abstract class ExpressionEvaluator
{
    internal abstract IEvalResult Evaluate(IEvalScope scope, IEvalOptions options, IEvalContext context);
}

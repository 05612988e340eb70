/// <summary>
/// Abstract evaluator with a single Evaluate method that takes a context and a scope and returns
/// object, so callers must cast the result.
/// </summary>
internal abstract class ExpressionEvaluator
{
    public abstract object Evaluate(EvaluationContext context, EvaluationScope scope);
}

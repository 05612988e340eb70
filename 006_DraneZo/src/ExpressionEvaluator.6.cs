/// <summary>
/// Abstract base with one method that evaluates a wvk expression against a tlr context and returns
/// an untyped object.
/// </summary>
internal abstract class ExpressionEvaluator
{
	public abstract object Evaluate(wvk expression, tlr context);
}

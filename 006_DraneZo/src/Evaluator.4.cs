/// <summary>
/// Abstract base with two operations: a true-or-false test against one context, and a numeric
/// computation over a value and two contexts.
/// </summary>
internal abstract class Evaluator {
	public abstract bool Evaluate(EvaluationContext context);
	public abstract double Compute(double value, EvaluationContext first, EvaluationContext second);
}

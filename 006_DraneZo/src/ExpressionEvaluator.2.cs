/// <summary>
/// Abstract evaluator that turns a context and options into an untyped object result; subclasses
/// define the evaluation.
/// </summary>
abstract class ExpressionEvaluator {
  public abstract object Evaluate(EvalContext context, EvalOptions options);
}

/// <summary>
/// Evaluator that never succeeds: each method returns false, out results become Value2.dhbw, and
/// TryEvaluateRef leaves the ref value as it was.
/// </summary>
internal sealed class NullEvaluator : EvaluatorBase2
{
  /// <summary>
  /// One shared instance serves all callers.
  /// </summary>
  public static readonly NullEvaluator Default = new NullEvaluator();

  public bool TryEvaluate(ExecutionContext context, EvalOptions options, out Value2 result)
  {
    result = Value2.dhbw;
    return false;
  }

  public bool TryEvaluateRef(ExecutionContext context, EvalOptions options, ref Value2 result) => false;

  public bool TryEvaluateObject(ExecutionContext context, object value, out Value2 result)
  {
    result = Value2.dhbw;
    return false;
  }

  public bool IsSupported(Value2 value) => false;
}

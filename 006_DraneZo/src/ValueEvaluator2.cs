/*
 * Evaluates an hkt value as a bool, or converts a double between two hkt values.
 */
#nullable disable
internal abstract class ValueEvaluator2
{
  public abstract bool Evaluate(hkt value);

  public abstract double Evaluate(
    double value,
    hkt from,
    hkt to);
}

/// <summary>
/// Abstract operator that reports whether it can handle a unit and computes a double from a value
/// and two units.
/// </summary>
internal abstract class BinaryOperator
{
    public abstract bool CanEvaluate(Unit unit);
    public abstract double Evaluate(double value, Unit left, Unit right);
}

/// <summary>
/// Abstract base that tests whether a qn value is accepted and computes a double from a value plus
/// qn start and end.
/// </summary>
internal abstract class IExpression2
{
    public abstract bool Accepts(qn value);

    public abstract double Compute(double value, qn start, qn end);
}

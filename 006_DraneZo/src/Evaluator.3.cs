/// <summary>
/// Abstract base whose subclasses test an interval and compute a value at a position between two
/// intervals.
/// </summary>
internal abstract class Evaluator
{
    public abstract bool Evaluate(IInterval interval);
    public abstract double Interpolate(double position, IInterval start, IInterval end);
}

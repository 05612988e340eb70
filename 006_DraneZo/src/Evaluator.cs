/// <summary>
/// Abstract base whose subclasses report which easing kinds they match and compute a double between
/// two kinds.
/// </summary>
internal abstract class Evaluator
{
    public abstract bool IsMatch(EasingKind kind);
    public abstract double Compute(double value, EasingKind from, EasingKind to);
}

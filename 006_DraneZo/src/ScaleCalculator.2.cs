/// <summary>
/// Abstract calculator that computes a double from a value and a reference, and applies a factor to
/// a czh at an index.
/// </summary>
internal abstract class ScaleCalculator
{
    public abstract double Calculate(double value, double reference);
    public abstract void Apply(czh target, int index, double factor);
}

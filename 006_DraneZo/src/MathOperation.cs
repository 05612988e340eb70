/// <summary>
/// Abstract operation that computes a double from two doubles and applies a value to an indexed
/// source.
/// </summary>
internal abstract class MathOperation
{
    public abstract double Compute(double left, double right);
    public abstract void Apply(ItemSource source, int index, double value);
}

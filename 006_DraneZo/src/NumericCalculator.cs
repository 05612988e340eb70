/// <summary>
/// Base for combining two doubles, and for writing a value into an xtj target at an index.
/// </summary>
internal abstract class NumericCalculator {
    public abstract double Calculate(double first, double second);
    public abstract void Apply(xtj target, int index, double value);
}

/// <summary>
/// Abstract curve: Evaluate maps x and y to a double, and Sample takes a vax target, an index and a
/// value.
/// </summary>
internal abstract class ValueCurve
{
    public abstract double Evaluate(double x, double y);
    public abstract void Sample(vax target, int index, double value);
}

/// <summary>
/// Abstract contract: derive a double from two bounds, then store a value by index into a luj
/// target.
/// </summary>
internal abstract class CurveBase
{
    public abstract double Interpolate(double start, double end);
    public abstract void Apply(luj target, int index, double value);
}

/// <summary>
/// Abstract interpolation between two doubles, and application to a target at an index and
/// fraction.
/// </summary>
internal abstract class Interpolator
{
    public abstract double Interpolate(double from, double to);
    public abstract void Apply(bdt target, int index, double fraction);
}

/// <summary>
/// Interpolate maps a start and an end to a double; Apply takes a segment, an index and a factor.
/// </summary>
internal abstract class InterpolatorBase
{
    public abstract double Interpolate(double start, double end);
    public abstract void Apply(CurveSegment segment, int index, double factor);
}

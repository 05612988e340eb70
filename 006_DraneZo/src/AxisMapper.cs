/// <summary>
/// Abstract base that interpolates between two doubles and writes an indexed value into a
/// ShapeSegment.
/// </summary>
internal abstract class AxisMapper
{
	public abstract double Interpolate(double start, double end);

	public abstract void SetSegment(ShapeSegment segment, int index, double value);
}

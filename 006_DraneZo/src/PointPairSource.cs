/// <summary>
/// Abstract lyz subclass that supplies two float arrays, one of source points and one of target
/// points.
/// </summary>
internal abstract class PointPairSource : lyz
{
	public abstract float[] GetSourcePoints();

	public abstract float[] GetTargetPoints();
}

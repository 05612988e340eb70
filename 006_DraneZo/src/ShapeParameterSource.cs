/// <summary>
/// Builds an absolute arc segment. Float slots 3 and 4 are passed first, then slots 0 to 2, then
/// the two boolean flags in order.
/// </summary>
internal sealed class ShapeParameterSource : ParameterTypeBase
{
	protected override PathSeg CreateSegment()
	{
		return new ArcAbsPathSegment(
			floatValues[3],
			floatValues[4],
			floatValues[0],
			floatValues[1],
			floatValues[2],
			boolValues[0],
			boolValues[1]);
	}
}

/// <summary>
/// Builds a FloatPoint3 from the first two entries of floatValues.
/// </summary>
internal sealed class PointValue2 : FloatPairArgs
{
	protected override PathSeg __n8422befc387bcf210241da3d()
	{
		return new FloatPoint3(floatValues[0], floatValues[1]);
	}
}

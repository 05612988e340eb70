/// <summary>
/// Builds a relative horizontal line segment from the first parsed float.
/// </summary>
internal sealed class Vector1Provider : FloatTypeProviderBase
{
	protected override PathSeg __n8422befc387bcf210241da3d()
	{
		return new SvgPathSegLinetoHorizontalRel(floatValues[0]);
	}
}

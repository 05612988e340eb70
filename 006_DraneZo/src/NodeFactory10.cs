/// <summary>
/// Builds a relative vertical line segment from the first parsed float value.
/// </summary>
internal sealed class NodeFactory10 : FloatSupportBase
{
	protected override PathSeg CreateSegment()
	{
		return new VerticalLineToRel(this.floatValues[0]);
	}
}

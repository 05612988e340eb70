/// <summary>
/// Builds a new ColorValue6 from the input's gpej() and a TransformState value shifted by adding
/// ftzl().fhmc(). CreateInstance lets the base produce fresh instances.
/// </summary>
internal sealed class SpacingAdjuster : ColorFilterBase
{
	public override ColorValue6 AdjustPosition(ColorValue6 color)
	{
		TransformState state = new TransformState(color);
		state.cgpg(state.cgpf() + ftzl().fhmc());
		return new ColorValue6(color.gpej(), state.cgpb());
	}

	protected override ColorFilterBase CreateInstance()
	{
		return new SpacingAdjuster();
	}
}

/// <summary>
/// A color filter that builds a TransformState from the color and raises its cgph value by
/// ftzl().fhmc() through cgpi. It returns a ColorValue6 made from the color's gpej value and the
/// state's cgpb result.
/// </summary>
internal sealed class TranslateTransformer : ColorFilterBase
{
	public override ColorValue6 Transform(ColorValue6 color)
	{
		TransformState state = new TransformState(color);
		state.cgpi(state.cgph() + ftzl().fhmc());
		return new ColorValue6(color.gpej(), state.cgpb());
	}

	protected override ColorFilterBase CreateCopy()
	{
		// Returns a fresh instance; no state is copied from this one.
		return new TranslateTransformer();
	}
}

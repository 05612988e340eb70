/// <summary>
/// Serializes a number list, using the animated value when the state flag is set and the base value
/// otherwise.
/// </summary>
internal sealed class ListValueFormatter : TypedHandler<AnimatedNumberList3>
{
	public override string Format(AnimatedNumberList3 value, TextState2 state)
	{
		return SerializerRegistry.Serialize<SvgNumberList>((!state.GetFlag()) ? value.BaseVal : value.AnimVal);
	}
}

/// <summary>
/// Formats an animated integer as text, using the animated value when the state flag is set and the
/// base value otherwise.
/// </summary>
internal sealed class LongValueFormatter : TypedHandler<AnimatedInteger>
{
	public override string Format(AnimatedInteger value, TextState2 state)
	{
		long rating;
		if(!state.GetFlag())
		{
			rating=value.BaseVal;
		}
		else
		{
			rating=value.AnimVal;
		}
		return SerializerRegistry.Serialize<long>(rating);
	}
}

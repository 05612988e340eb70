/// <summary>
/// Serializes the animated value when the state flag is set, and the base value otherwise.
/// </summary>
internal sealed class AnimatedStringFormatter : TypedHandler<SvgAnimatedString>
{
	public override string Format(SvgAnimatedString value, TextState2 state)
	{
		return SerializerRegistry.Serialize<string>(state.GetFlag() ? value.AnimVal : value.BaseVal);
	}
}

/// <summary>
/// Formats a float as text using the culture from Resources2.
/// </summary>
internal sealed class FloatFormatter : TypedHandler<float>
{
	public override string Format(float value, TextState2 state)
	{
		return value.ToString(Resources2.Culture);
	}
}

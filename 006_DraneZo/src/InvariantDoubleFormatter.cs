/// <summary>
/// Formats a double with Resources2.Culture; the text state is not used.
/// </summary>
internal sealed class InvariantDoubleFormatter : TypedHandler<double>
{
	public override string Format(double value, TextState2 state)
	{
		return value.ToString(Resources2.Culture);
	}
}

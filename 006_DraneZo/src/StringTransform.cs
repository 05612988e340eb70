/*
 * Formats strings by returning the value unchanged and ignoring the state.
 */
using DraneZo;

internal sealed class StringTransform : TypedHandler<string>
{
	public override string Format(string value, TextState2 state)
	{
		return value;
	}
}

/// <summary>
/// Formats a LengthValue by returning its ValueAsString text unchanged.
/// </summary>
internal sealed class StringValueFormatter : TypedHandler<LengthValue>
{
	public override string Format(LengthValue value, TextState2 state)
	{
		return value.ValueAsString;
	}
}

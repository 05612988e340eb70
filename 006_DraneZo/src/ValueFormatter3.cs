/// <summary>
/// Formats an SvgAngle as its ValueAsString, ignoring the text state.
/// </summary>
internal sealed class ValueFormatter3 : TypedHandler<SvgAngle>
{
    public override string Format(SvgAngle sender, TextState2 context) => sender.ValueAsString;
}

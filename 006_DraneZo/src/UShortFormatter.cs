/// <summary>
/// Formats a ushort as text using the culture from Resources2.
/// </summary>
internal sealed class UShortFormatter : TypedHandler<ushort>
{
    public override string Format(ushort value, TextState2 state)
    {
        return value.ToString(Resources2.Culture);
    }
}

/// <summary>
/// Marker kind whose label is a single fixed decoded string.
/// </summary>
internal sealed class TypeLabelProvider2 : MarkerKind2
{
    public override string GetLabel()
    {
        return StringDecoder2.GetString(1580928801);
    }
}

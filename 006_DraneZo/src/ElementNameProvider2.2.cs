/// <summary>
/// Supplies a fixed display name fetched from StringTable5.
/// </summary>
internal sealed class ElementNameProvider2 : NameBase4
{
    internal override string GetDisplayName()
    {
        return StringTable5.Lookup(-844786163);
    }
}

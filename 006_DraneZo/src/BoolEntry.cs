/// <summary>
/// Supplies its display name by looking up one fixed entry in StringTable5.
/// </summary>
internal sealed class BoolEntry : NameProvider9
{
    protected override string GetDisplayName()
    {
        return StringTable5.Lookup(-844736598);
    }
}

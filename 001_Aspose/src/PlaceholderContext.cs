/// <summary>
/// A ReservedNameList subclass that adds no members of its own.
/// </summary>
internal sealed class PlaceholderContext : ReservedNameList
{
    public PlaceholderContext()
    {
    }
}

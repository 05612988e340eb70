/// <summary>
/// Returns a fixed default name taken from the shared string table.
/// </summary>
internal sealed class ConstantStrings
{
    public static string GetDefaultName()
    {
        return StringTable5.Lookup(-844872540);
    }
}

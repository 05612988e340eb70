/// <summary>
/// Minimal provider entry: CreateNew returns a fresh SimpleEntry, and the display name is a fixed
/// label from the string table.
/// </summary>
internal sealed class SimpleEntry : IProviderInstance
{
    internal override IProviderInstance CreateNew()
    {
        return new SimpleEntry();
    }

    internal static string GetBaseLabel()
    {
        return StringTable.bjbg(391825943);
    }

    internal override string GetDisplayName()
    {
        return GetBaseLabel();
    }
}

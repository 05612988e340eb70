/// <summary>
/// Returns a fixed name from the string table for its base class to use.
/// </summary>
internal sealed class NameProvider : NameProviderBase
{
    protected override string GetName()
    {
        return StringTable.axlb(1487032957);
    }
}

/// <summary>
/// Value resolver whose resource name comes from a single fixed decoded string.
/// </summary>
internal sealed class FallbackDisplayName : ValueResolver5
{
    protected override string GetResourceName()
    {
        return StringDecoder2.GetString(1580692168);
    }
}

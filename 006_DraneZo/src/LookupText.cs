/// <summary>
/// Returns a fixed label, decoded on every call.
/// </summary>
internal sealed class LookupText
{
    public static string GetLabel()
    {
        return StringDecoder2.GetString(1581235434);
    }
}

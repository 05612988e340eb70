/// <summary>
/// Supplies its format name by looking up a fixed StringDecoder2 entry.
/// </summary>
internal sealed class CmykLabelProvider : LocalizedTextBase
{
    protected override string GetFormatName()
    {
        return StringDecoder2.GetString(1580724566);
    }
}

/// <summary>
/// Supplies one decoded format name to LocalizedTextBase.
/// </summary>
internal sealed class DisplayNameProvider3 : LocalizedTextBase
{
    protected override string GetFormatName()
    {
        return StringDecoder2.DecodeString(1580724579);
    }
}

/// <summary>
/// Returns the string that StringDecoder2 yields for one fixed numeric key.
/// </summary>
internal sealed class LabelProvider : CommandBase2
{
    public override string __nfbaf5ecad6242dc7b16da0df()
    {
        return StringDecoder2.GetString(1580727652);
    }
}

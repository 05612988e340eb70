/// <summary>
/// Supplies a fixed decoded string as the base class's single override.
/// </summary>
internal sealed class DefaultLabelProvider : CommandBase2
{
    public override string __nfbaf5ecad6242dc7b16da0df()
    {
        return StringDecoder2.GetString(1580928120);
    }
}

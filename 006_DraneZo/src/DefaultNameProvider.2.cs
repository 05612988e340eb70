/// <summary>
/// Supplies its default name from StringDecoder, keyed by a fixed integer.
/// </summary>
internal sealed class DefaultNameProvider : NameProviderBase
{
    protected override string GetDefaultName()
    {
        return StringDecoder.Decode(-1297785838);
    }
}

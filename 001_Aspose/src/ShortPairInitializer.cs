/// <summary>
/// Empty tagged block; its constructor sets tag 10 and size 0.
/// </summary>
internal sealed class ShortPairInitializer : TaggedBlock
{
    internal ShortPairInitializer()
    {
        SetTag(10);
        SetSize(0);
    }
}

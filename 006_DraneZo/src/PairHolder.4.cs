/// <summary>
/// Mutable holder for two untyped objects plus an integer tag.
/// </summary>
internal sealed class PairHolder
{
    public object Left;
    public object Right;
    public int Tag;
}

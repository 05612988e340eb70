/// <summary>
/// Mutable holder; both objects start null and rank starts at 0.
/// </summary>
internal sealed class CachedPair
{
    public object first;
    public object second;
    public int rank;
}

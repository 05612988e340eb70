/// <summary>
/// Holds a mutable integer Amount, starting at zero, that callers update directly.
/// </summary>
internal sealed class Counter
{
    internal int Amount;

    internal Counter()
    {
    }
}

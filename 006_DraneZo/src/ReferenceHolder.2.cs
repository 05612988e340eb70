/// <summary>
/// Holds a weak session pair.
/// </summary>
internal sealed class ReferenceHolder
{
    /// <summary>
    /// Pair starts as null and must be assigned before reading through it.
    /// </summary>
    public WeakSessionPair Pair;
}

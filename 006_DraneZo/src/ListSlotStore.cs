/// <summary>
/// Exposes two typed lists, entries and tags, by passing a fixed integer key to the inherited emsn
/// and emso calls: key 1 for entries and key 2 for tags. Each getter casts what emsn returns, so a
/// getter and its setter must use the same key.
/// </summary>
internal abstract class ListSlotStore : qo, IResourceCollections
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public System.Collections.Generic.IReadOnlyList<yju> GetEntries()
    {
        // The explicit cast throws InvalidCastException if the value under key 1 is not a list of
        // yju; null passes through as null.
        return (System.Collections.Generic.IReadOnlyList<yju>)emsn(1);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetEntries(System.Collections.Generic.IReadOnlyList<yju> a)
    {
        // Key 1 must match the key GetEntries reads.
        emso(1, a);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public System.Collections.Generic.IReadOnlyList<suc> GetTags()
    {
        // Key 2 pairs with SetTags, and the cast behaves as in GetEntries.
        return (System.Collections.Generic.IReadOnlyList<suc>)emsn(2);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    [System.Runtime.CompilerServices.SpecialName]
    public void SetTags(System.Collections.Generic.IReadOnlyList<suc> a)
    {
        emso(2, a);
    }
}

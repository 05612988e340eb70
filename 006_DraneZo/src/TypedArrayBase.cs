[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[InteropMarker]
[Priority(PriorityLevel.Low)]
internal abstract partial class TypedArrayBase<T> : TypedArrayBase2 where T : struct {
    [DomName("item")]
    public abstract T this[int p0] {
        get; set;
    }

    /// <summary>
    /// Allocates a ByteBuffer3 sized at a.Length times fxie, for example 3 elements with fxie 4
    /// giving 12. It then copies each element through the abstract indexer, so the derived setter
    /// performs the storage.
    /// </summary>
    internal TypedArrayBase(T[] a, TypedArrayBase2.ElementSizeInfo b) : this(new ByteBuffer3(a.Length * b.fxie), b) {
        for (int c = 0; c < a.Length; c++) {
            this[c] = a[c];
        }
    }
}

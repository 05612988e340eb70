/// <summary>
/// Positioned collection of ints, readable and writable by either an int or a long index.
/// </summary>
internal interface IIndexedCollection2 : IPositioned {
    int this[int index] {
        get;
        set;
    }

    int this[long index] {
        get;
        set;
    }
}

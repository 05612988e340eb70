/// <summary>
/// Pair6 created with the fixed base arguments 1 and 6 that also keeps an integer index given at
/// construction.
/// </summary>
internal sealed class IndexedLayer : Pair6 {
    private int _index;
    public IndexedLayer(int index) : base(1, 6) {
        _index = index;
    }
    public int GetIndex() {
        return _index;
    }
}

/// <summary>
/// IPositioned with a float indexer named Scale, readable and writable through both int and long
/// indexes.
/// </summary>
internal interface IScaleMeasure : IPositioned {
    [System.Runtime.CompilerServices.IndexerName("Scale")]
    float this[int index] {
        get;
        set;
    }
    [System.Runtime.CompilerServices.IndexerName("Scale")]
    float this[long index] {
        get;
        set;
    }

}

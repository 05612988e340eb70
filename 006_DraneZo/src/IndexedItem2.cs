/// <summary>
/// Pairs an int returned by GetIndex with a MetricsRecord returned by GetContainer; both are set
/// only in the constructor.
/// </summary>
internal sealed class IndexedItem2
{
    private int _roundUp;
    private MetricsRecord _posRec;

    internal IndexedItem2(int roundUp, MetricsRecord posRec)
    {
        _roundUp = roundUp;
        _posRec = posRec;
    }

    public int GetIndex()
    {
        return _roundUp;
    }

    public MetricsRecord GetContainer()
    {
        return _posRec;
    }
}

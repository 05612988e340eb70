/// <summary>
/// Float vector with read-write indexers for int and long; both are named Item through IndexerName,
/// so languages without indexers see two Item overloads.
/// </summary>
internal interface IVector : ICalendarValue
{
    [System.Runtime.CompilerServices.IndexerName("Item")]
    float this[int index]
    {
        get;
        set;
    }

    [System.Runtime.CompilerServices.IndexerName("Item")]
    float this[long index]
    {
        get;
        set;
    }

}

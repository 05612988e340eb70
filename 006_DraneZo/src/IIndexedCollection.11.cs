/// <summary>
/// Counter whose integer values can be read and written by either an int or a long index.
/// </summary>
internal interface IIndexedCollection : ICounter3
{
    int this[int p0] 
    {
        get;
        set;
    }

    int this[long p0] 
    {
        get;
        set;
    }
}

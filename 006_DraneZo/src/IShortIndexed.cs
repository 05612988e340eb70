/// <summary>
/// ICounter3 whose short values can be indexed by either an int or a long position.
/// </summary>
internal interface IShortIndexed : ICounter3
{
    short this[int index]
    {
        get;
        set;
    }

    short this[long index]
    {
        get;
        set;
    }
}

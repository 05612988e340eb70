/// <summary>
/// Offers read-write int access by either int or long index, on top of ILengthProvider.
/// </summary>
internal interface IIntIndexer : ILengthProvider
{
    int this[int index]
    {
        get;
        set;
    }

    int this[long index]
    {
        get;
        set;
    }
}

/// <summary>
/// Offers read-write float access by either int or long index, on top of ILengthProvider.
/// </summary>
internal interface IFloatIndexer : ILengthProvider
{
    float this[int index]
    {
        get;
        set;
    }

    float this[long index]
    {
        get;
        set;
    }
}

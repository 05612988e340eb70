/// <summary>
/// Measured integer array that can be indexed by both int and long positions.
/// </summary>
internal interface IIntegerArray : IMeasured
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

/// <summary>
/// Indexes ints by either an int or a long position.
/// </summary>
internal interface IIntIndexer : ILengthSource
{
    int this[int index] { get; set; }
    int this[long index] { get; set; }
}

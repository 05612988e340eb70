/// <summary>
/// Describes an int-valued buffer indexable by int or long, and it extends ICountable64.
/// </summary>
internal interface SymbolBuffer : ICountable64
{
    int this[int index] { get; set; }

    int this[long index] { get; set; }
}

/// <summary>
/// Countable collection of 16-bit values, addressable by both an int and a long index.
/// </summary>
internal interface IShortCollection : ICountable
{
    short this[int index] { get; set; }
    short this[long index] { get; set; }
}

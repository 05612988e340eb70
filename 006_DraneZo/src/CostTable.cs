/// <summary>
/// Float-valued table indexed by either 32-bit or 64-bit positions, extending ICountable64.
/// </summary>
internal interface CostTable : ICountable64
{
    float this[int index] { get; set; }

    float this[long index] { get; set; }
}

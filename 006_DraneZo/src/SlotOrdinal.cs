/// <summary>
/// Names the ordinals zero through four, each with its matching integer value.
/// </summary>
internal enum SlotOrdinal
{
    Zero = 0,
    One = 1,
    Two = 2,
    Three = 3,
    Four = 4
}

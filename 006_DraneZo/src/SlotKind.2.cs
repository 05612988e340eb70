/// <summary>
/// Nine slot values numbered one after another, from SlotA at 0 to SlotI at 8.
/// </summary>
internal enum SlotKind : int
{
    SlotA = 0,
    SlotB = 1,
    SlotC = 2,
    SlotD = 3,
    SlotE = 4,
    SlotF = 5,
    SlotG = 6,
    SlotH = 7,
    SlotI = 8,
}

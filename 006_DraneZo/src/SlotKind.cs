/// <summary>
/// Twelve slot values numbered 0 through 11, each equal to its name's digits.
/// </summary>
internal enum SlotKind : int
{
    Slot00 = 0,
    Slot01 = 1,
    Slot02 = 2,
    Slot03 = 3,
    Slot04 = 4,
    Slot05 = 5,
    Slot06 = 6,
    Slot07 = 7,
    Slot08 = 8,
    Slot09 = 9,
    Slot10 = 10,
    Slot11 = 11
}

/// <summary>
/// Twelve slot indices, Slot0 through Slot11, numbered zero to eleven.
/// </summary>
internal enum SlotIndex
{
    Slot0,
    Slot1,
    Slot2,
    Slot3,
    Slot4,
    Slot5,
    Slot6,
    Slot7,
    Slot8,
    Slot9,
    Slot10,
    Slot11,
}

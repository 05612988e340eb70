/// <summary>
/// Five levels, Slot0 to Slot4, with underlying values 0 through 4.
/// </summary>
internal enum SlotLevel
{
    Slot0,
    Slot1,
    Slot2,
    Slot3,
    Slot4,
}

/// <summary>
/// Nine slots numbered 0 to 8, with default value 0 being Slot0.
/// </summary>
internal enum LevelKind : int
{
    Slot0 = 0,
    Slot1 = 1,
    Slot2 = 2,
    Slot3 = 3,
    Slot4 = 4,
    Slot5 = 5,
    Slot6 = 6,
    Slot7 = 7,
    Slot8 = 8
}

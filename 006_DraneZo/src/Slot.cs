/// <summary>
/// Eight numbered slots, Slot0 through Slot7, valued zero to seven.
/// </summary>
internal enum Slot
{
	Slot0,
	Slot1,
	Slot2,
	Slot3,
	Slot4,
	Slot5,
	Slot6,
	Slot7
}

/// <summary>
/// Eight public integer slots, Slot0 to Slot7, with no behavior of their own.
/// </summary>
internal sealed class Metrics
{
	public int Slot0;

	public int Slot1;

	public int Slot2;

	public int Slot3;

	public int Slot4;

	public int Slot5;

	public int Slot6;

	public int Slot7;
}

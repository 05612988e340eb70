/// <summary>
/// Sealed holder of ten public, mutable int fields named Slot0 through Slot9.
/// </summary>
internal sealed class ValueBlock
{
	public int Slot0;

	public int Slot1;

	public int Slot2;

	public int Slot3;

	public int Slot4;

	public int Slot5;

	public int Slot6;

	public int Slot7;

	public int Slot8;

	public int Slot9;
}

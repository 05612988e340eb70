/*
 * Holds a record's index plus two flags and serializes them as one integer: the index in bits 0 to
 * 13, flagged in bit 14 and hidden in bit 15.
 */
using System.IO;

internal sealed partial class PackedIndexState : RecordBase
{
	private int index;

	private RecordBase next;

	private bool flagged;

	private bool hidden;

	public int GetIndex()
	{
		return index;
	}
	public void SetIndex(int value)
	{
		index = value;
	}
	public bool GetFlagged()
	{
		return flagged;
	}
	public void SetFlagged(bool value)
	{
		flagged = value;
	}
	public bool GetHidden()
	{
		return hidden;
	}
	public void SetHidden(bool value)
	{
		hidden = value;
	}
	public PackedIndexState.IndexMode GetMode()
	{
		return (PackedIndexState.IndexMode)(GetIndex() & 65535);
	}
	public RecordBase GetNext()
	{
		return next;
	}
	public void SetNext(RecordBase value)
	{
		next = value;
	}
	protected override void ReadState(System.IO.BinaryReader reader)
	{
		// For example, 49157 (32768 + 16384 + 5) reads as index 5, flagged and hidden.
		int packed = BinaryHelper.dyuf(reader);
		SetIndex(packed & 16383);
		SetFlagged((packed >> 14 & 1) == 1);
		SetHidden((packed >> 15 & 1) == 1);
	}
	protected override void WriteState(System.IO.BinaryWriter writer)
	{
		// The index must stay within 0 to 16383, or its bits overlap the flag bits and do not
		// round-trip.
		int value = GetIndex() | (GetFlagged() ? 16384 : 0) | (GetHidden() ? 32768 : 0);
		BinaryHelper.dyui(writer, value);
	}
}

internal sealed partial class PackedElement : SerializableBase
{
	private dyw header = new dyw();
	private short orderIndex;
	private akf kind;
	private byte priority;
	private bool isLocked;
	private bool isVisible;
	internal PackedElement()
	{
	}
	internal dyw GetHeader()
	{
		return header;
	}
	internal void SetHeader(dyw value)
	{
		header = value;
	}
	internal short GetOrderIndex()
	{
		return orderIndex;
	}
	internal void SetOrderIndex(short value)
	{
		orderIndex = value;
	}
	internal akf GetKind()
	{
		return kind;
	}
	internal void SetKind(akf value)
	{
		kind = value;
	}
	internal byte GetPriority()
	{
		return priority;
	}
	internal void SetPriority(byte value)
	{
		priority = value;
	}
	internal bool GetIsLocked()
	{
		return isLocked;
	}
	internal void SetIsLocked(bool value)
	{
		isLocked = value;
	}
	internal bool GetIsVisible()
	{
		return isVisible;
	}
	internal void SetIsVisible(bool value)
	{
		isVisible = value;
	}
	/// <summary>
	/// Fields are read in the order WritePayload writes them; in the flags value, the low five bits
	/// hold priority, bit 5 the lock flag and bit 6 visibility.
	/// </summary>
	protected override void ReadPayload(System.IO.BinaryReader reader)
	{
		GetHeader().__nab2fd1989c4418857b2d759b(reader);
		SetOrderIndex(BinaryHelper.cfft(reader));
		SetKind((akf)BinaryHelper.cfft(reader));
		int flags = BinaryHelper.cffs(reader);
		SetPriority((byte)(flags & 0x1F));
		SetIsLocked(((flags >> 5) & 1) == 1);
		SetIsVisible(((flags >> 6) & 1) == 1);
	}
	protected override void WritePayload(System.IO.BinaryWriter writer)
	{
		GetHeader().__n2c7d4133c4e67b35ca3aba92(writer);
		BinaryHelper.cffw(writer, GetOrderIndex());
		BinaryHelper.cffw(writer, (short)GetKind());
		// For example, priority 7, locked and not visible packs to 7 | 32 = 39, which ReadPayload
		// splits back into 7, true and false. Priority round-trips only in 0..31, because higher
		// bits would land on the flag positions.
		int flags = (GetPriority() | (GetIsLocked() ? 32 : 0)) | (GetIsVisible() ? 64 : 0);
		BinaryHelper.cffv(writer, flags);
	}
}

/// <summary>
/// Collects each CalcVisitor child's result into the item list and keeps the AsciiHexDecodeFilter
/// child's decoded bytes as the payload. Its end match always succeeds with no data, so ReadNext
/// always starts base matching at offset zero, and a start is found only at the last input index.
/// </summary>
internal sealed class BlockReader2 : ParentBase
{
	public BlockReader2(BufferState page)
		: base(page, null)
	{
		SetChildren(new ByteMatcher[] { new CalcVisitor(page, this, true, true), new AsciiHexDecodeFilter(page, this) });
		aoid = new byte[0][];
		startSequences = new byte[0][];
	}

	public byte[] GetPayload() => payload;
	public void SetPayload(byte[] value) => payload = value;

	public abpk GetItems() => items;
	public void SetItems(abpk value) => items = value;

	public void ReadNext()
	{
		// TryMatchEnd here always returns true with offset 0, so base.Match always runs.
		if (TryMatchEnd(0, out var data, out var offset))
			base.Match(offset, out _);
	}

	protected override bool TryMatchEnd(int buf_offset, out byte[] data, out int offset)
	{
		offset = buf_offset;
		data = new byte[0];
		return true;
	}

	protected override byte[] TryMatchStart(int index, out int offset)
	{
		offset = -1;
		// Every index but the final one yields null, meaning no start there.
		if (index == input.Length - 1)
		{
			offset = index;
			return new byte[0];
		}

		return null;
	}

	public override void ResetState()
	{
		SetItems(new abpk());
		SetPayload(null);
		base.ResetState();
	}


	protected override void AdvanceIndex(int handle_callbacks) => base.AdvanceIndex(handle_callbacks);

	public override void Accept(object value)
	{
		if (value is CalcVisitor visitor)
			GetItems().Add(visitor.aoal());

		// Each filter result replaces the previous payload, so only the last one is kept.
		if (value is AsciiHexDecodeFilter filter)
			SetPayload(filter.GetDecoded());

		base.Accept(value);
	}

	private byte[] payload;
	private abpk items;
}

/// <summary>
/// Writes a record: opens a header, writes the code as int, then the data, and closes with
/// ShortData.
/// </summary>
internal sealed class ShapeDataWriter : DocumentWrapper
{
	public ShapeDataWriter(PageWriter2 writer)
		: base(writer)
	{
	}

	public void WriteShortData(byte[] data, short code)
	{
		RecordHeaderWriter header = new RecordHeaderWriter(GetWrapped());
		header.yuh();
		GetOwner().iid((int)code);
		GetOwner().iic(data);
		header.yuh(EntryFlag2.ShortData);
	}
}

/// <summary>
/// Builds record 453 whose buffer is 4 bytes plus two per character of header.blvg, written at
/// offset 0.
/// </summary>
internal sealed class UnicodeStringRecord : RecordBase
{
	internal UnicodeStringRecord(Header header)
	{
		syh = 453;
		syg = new byte[4 + header.blvg.Length * 2];
		BinaryRecordCodec.WriteEmptyableString(syg, 0, header.blvg);
	}
}

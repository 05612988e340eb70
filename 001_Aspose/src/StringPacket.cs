/// <summary>
/// Record of type 2093 whose payload is four leading bytes followed, when the format's text is
/// non-null, by that text written from offset 4.
/// </summary>
internal sealed class StringPacket : RecordBase
{
	internal StringPacket(CellStyleFormat format)
	{
		base.syh = 2093;
		int num = 4;
		string text = format.bglp();
		if (text != null)
		{
			// Two bytes per character plus four more; for example the text "abc" gives 4 + 6 + 4 =
			// 14 bytes.
			num += text.Length * 2 + 4;
		}
		syg = new byte[num];
		int startIndex = 4;
		if (text != null)
		{
			startIndex = BinaryRecordCodec.WriteEmptyableString(syg, startIndex, text);
		}
	}
}

/// <summary>
/// Wraps the given text in a record of type 0xD5, written as an emptyable string.
/// </summary>
internal sealed class TextBuffer : RecordBase
{
	internal TextBuffer(string text)
	{
		RecordType2 = 0xD5;
		// Two bytes per character plus four, so "abc" gives a 10-byte payload.
		int num = (text.Length * 2) + 4;
		Payload = new byte[num];
		int num2 = 0;
		num2 = BinaryRecordCodec.WriteEmptyableString(Payload, num2, text);
	}
}

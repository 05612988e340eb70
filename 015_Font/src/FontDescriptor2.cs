/*
 * Holds a start, a length, a TextDirection and an integer Tag as public fields, plus a
 * FontContext2 payload reached through GetPayload and SetPayload.
 */
using Aspose.Font;

internal sealed class FontDescriptor2
{
	private FontContext2 payload;

	public int Start, Length;
	public TextDirection Source;
	public int Tag;

	public FontDescriptor2(int start, int length, TextDirection source)
	{
		Start = start;
		Length = length;
		Source = source;
	}

	public FontContext2 GetPayload()
	{
		return payload;
	}

	public void SetPayload(FontContext2 value)
	{
		payload = value;
	}
}

/*
 * Wraps a text record whose payload starts with a one-byte ValueTypeTag followed by text bytes
 * from TextCodec2; GetKind2 reads that first byte and GetText decodes the rest, returning an empty
 * string for a one-byte payload.
 */
using System;

internal sealed class TextToken : EncodedBlock
{
	public TextToken(bool hasC, bool hasE, byte[] data) : base (RecordType.Text, hasC, hasE, CheckData (data))
	{
	}

	public TextToken(bool hasC, ValueTypeTag type, String text) : base (RecordType.Text, hasC, false, CheckData (type, text))
	{
	}

	private static byte[] CheckData (ValueTypeTag type, String text)
	{
		byte[] textdat = TextCodec2.ncl(text, 1, 0);
		textdat[0] = (byte)type;
		return textdat;
	}

	private static byte[] CheckData(byte[] data)
	{
		if (data.Length < 1)
			throw new ArgumentException("Record data size is 0!", "data");

		return data;
	}

	public ValueTypeTag GetKind2()
	{
		return (ValueTypeTag)GetPayload()[0];
	}

	public String GetText()
	{
		byte[] data = GetPayload();
		if (data.Length == 1)
			return string.Empty;
		return TextCodec2.ncn(data, 1, data.Length - 1);
	}
}

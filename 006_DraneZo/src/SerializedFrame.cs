/*
 * Serializes a record as a FileHeader2, an optional length-prefixed ASCII text, and an ift suffix.
 * The text exists only when the header's druq() returns 102. ReadContent and WriteContent must
 * keep the same order and condition to round-trip. For example, "abc" is stored as the byte 3 and
 * then three bytes.
 */
using System.IO;
using System.Text;

internal sealed class SerializedFrame : BinaryRecord10
{
	private FileHeader2 prefix = new FileHeader2();

	private string text = string.Empty;

	private ift suffix = new ift();

	internal FileHeader2 GetPrefix()
	{
		return prefix;
	}

	internal void SetPrefix(FileHeader2 value)
	{
		prefix = value;
	}

	internal string GetText()
	{
		return text;
	}

	internal void SetText(string value)
	{
		text = value;
	}

	internal ift GetSuffix()
	{
		return suffix;
	}

	internal void SetSuffix(ift value)
	{
		suffix = value;
	}

	protected override void ReadContent(BinaryReader reader)
	{
		GetPrefix().ReadFrom(reader);
		if (GetPrefix().GetHeader().druq() == 102)
		{
			// A single unsigned byte gives the length, so 0 to 255 bytes follow; ReadBytes returns
			// fewer if the stream ends early.
			short num = BinaryHelper.ReadUInt8(reader);
			SetText(Encoding.ASCII.GetString(reader.ReadBytes(num)));
		}
		GetSuffix().ReadFrom(reader);
	}

	protected override void WriteContent(BinaryWriter writer)
	{
		GetPrefix().__nc8fb41e595cffe61f801d7f9(writer);
		if (GetPrefix().GetHeader().druq() == 102)
		{
			// Non-ASCII characters become '?', and text longer than 255 bytes is cut to fit the one-byte
			// length.
			byte[] bytes = Encoding.ASCII.GetBytes(GetText());
			int length = System.Math.Min(bytes.Length, 255);
			BinaryHelper.WriteByte(writer, (short)length);
			writer.Write(bytes, 0, length);
		}
		// The suffix is written in every case, after the text if the header includes one.
		GetSuffix().__nc8fb41e595cffe61f801d7f9(writer);
	}
}

/*
 * Serializes a record as a 16-bit code followed by a content block whose kind is set from that
 * code.
 */
using System.IO;

internal sealed class CodedRecord : RecordBase
{
	private ushort code;

	private ContentBlock3 content = new ContentBlock3();

	public ContentBlock3 GetContent()
	{
		return content;
	}

	public void SetContent(ContentBlock3 value)
	{
		content = value;
	}

	protected override void ReadContent(BinaryReader reader)
	{
		code = reader.ReadUInt16();
		// The kind has to be set before Read so that the block parses the body matching the code
		// just read.
		content.SetKind(code);
		content.Read(reader);
	}

	protected override void WriteContent(BinaryWriter writer)
	{
		// Writes the code field, which only ReadContent assigns; SetContent does not change it.
		writer.Write(code);
		content.Write(writer);
	}
}

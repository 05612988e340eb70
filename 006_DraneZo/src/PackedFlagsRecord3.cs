/*
 * Packs two small enum values into one byte, with kind in bits 0 to 2 and mode in bits 3 to 5. For
 * example, kind 5 with mode 2 is written as 5 | 16 = 21, and reading masks each field back out.
 */
using System.IO;

internal sealed partial class PackedFlagsRecord3 : BinaryRecord10
{
	private Anchor kind;

	private Handle mode;

	public Anchor GetKind()
	{
		return kind;
	}

	public void SetKind(Anchor value)
	{
		kind = value;
	}

	public Handle GetMode()
	{
		return mode;
	}

	public void SetMode(Handle value)
	{
		mode = value;
	}

	protected override void ReadContent(BinaryReader reader)
	{
		byte b = reader.ReadByte();
		kind = (Anchor)(b & 7);
		mode = (Handle)((b >> 3) & 7);
	}

	protected override void WriteContent(BinaryWriter writer)
	{
		byte value = (byte)((byte)kind | (byte)((byte)mode << 3));
		writer.Write(value);
	}
}

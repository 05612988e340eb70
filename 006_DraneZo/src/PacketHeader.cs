/*
 * Reads and writes a fixed binary header: a body block, a one-byte length, a one-byte kind, and a
 * 16-bit word that packs a code and two flags. WriteContent writes the fields in the same order
 * ReadContent reads them.
 */
using System.IO;

internal sealed partial class PacketHeader : BinaryRecord10
{
	private ByteQuad3 body = new ByteQuad3();
	private short length;
	private PacketHeader.HeaderKind kind;
	private byte code;
	private bool isCompressed;
	private bool isEncrypted;
	internal PacketHeader()
	{
	}
	internal ByteQuad3 GetBody()
	{
		return body;
	}
	internal void SetBody(ByteQuad3 value)
	{
		body = value;
	}
	internal short GetLength()
	{
		return length;
	}
	internal void SetLength(short value)
	{
		length = value;
	}
	internal PacketHeader.HeaderKind GetKind()
	{
		return kind;
	}
	internal void SetKind(PacketHeader.HeaderKind value)
	{
		kind = value;
	}
	internal byte GetCode()
	{
		return code;
	}
	internal void SetCode(byte value)
	{
		code = value;
	}
	internal bool GetIsCompressed()
	{
		return isCompressed;
	}
	internal void SetIsCompressed(bool value)
	{
		isCompressed = value;
	}
	internal bool GetIsEncrypted()
	{
		return isEncrypted;
	}
	internal void SetIsEncrypted(bool value)
	{
		isEncrypted = value;
	}
	protected override void ReadContent(BinaryReader reader)
	{
		GetBody().ReadFrom(reader);
		SetLength(BinaryHelper.ReadUInt8(reader));
		SetKind((PacketHeader.HeaderKind)BinaryHelper.ReadUInt8(reader));
		// The low 5 bits hold the code (0 to 31), bit 5 marks compression and bit 6 encryption;
		// higher bits are ignored. For 0x65 the code is 5 and both flags are set.
		int num = BinaryHelper.ReadUInt16(reader);
		SetCode((byte)(num & 0x1F));
		SetIsCompressed((num >> 5 & 1) == 1);
		SetIsEncrypted((num >> 6 & 1) == 1);
	}
	protected override void WriteContent(BinaryWriter writer)
	{
		GetBody().WriteTo(writer);
		BinaryHelper.WriteByte(writer, GetLength());
		BinaryHelper.WriteByte(writer, (short)GetKind());
		// Repacks the word by OR-ing the code with 0x20 and 0x40 for the flags, leaving bits above
		// 6 zero.
		int value = (int)(GetCode() | (GetIsCompressed() ? 0x20 : 0) | (GetIsEncrypted() ? 0x40 : 0));
		BinaryHelper.WriteInt16(writer, value);
	}
}

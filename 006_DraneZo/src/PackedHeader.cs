/*
 * Record with an origin, an extent and a packed flags word, read and written as four consecutive
 * shorts through BinaryHelper in the order originX, originY, extent, flags. Both payload methods
 * must keep that order to stay compatible.
 */
using System.IO;

internal sealed class PackedHeader : RecordBase
{
	private short extent;

	private bool flagged;

	private short originY;

	private short originX;

	private byte flags;

	/// <summary>
	/// flags is not set here and stays 0 until SetFlags or ReadPayload runs.
	/// </summary>
	internal PackedHeader(short originX, short originY, short extent, bool flagged)
	{
		this.originX = originX;
		this.extent = extent;
		this.originY = originY;
		this.flagged = flagged;
	}

	internal short GetExtent()
	{
		return extent;
	}

	internal void SetExtent(short value)
	{
		extent = value;
	}

	internal bool GetFlagged()
	{
		return flagged;
	}

	internal void SetFlagged(bool value)
	{
		flagged = value;
	}

	internal short GetOriginY()
	{
		return originY;
	}

	internal void SetOriginY(short value)
	{
		originY = value;
	}

	internal short GetOriginX()
	{
		return originX;
	}

	internal void SetOriginX(short value)
	{
		originX = value;
	}

	public byte GetFlags()
	{
		return flags;
	}

	public void SetFlags(byte value)
	{
		flags = value;
	}

	protected override void ReadPayload(BinaryReader reader)
	{
		SetOriginX(BinaryHelper.dyug(reader));
		SetOriginY(BinaryHelper.dyug(reader));
		SetExtent(BinaryHelper.dyug(reader));
		short packed = BinaryHelper.dyug(reader);
		// Bits 4–7 are kept as flags and bit 3 as flagged. For example, 0x5A gives flags 0x50 and
		// flagged true, while bits 0–2 and everything above bit 7 are discarded.
		SetFlags((byte)(packed & 0xF0));
		SetFlagged((packed & 8) == 8);
	}

	protected override void WritePayload(BinaryWriter writer)
	{
		BinaryHelper.dyuj(writer, GetOriginX());
		BinaryHelper.dyuj(writer, GetOriginY());
		BinaryHelper.dyuj(writer, GetExtent());
		// Recombines the two parts, so flags 0x50 with flagged true writes 0x58.
		BinaryHelper.dyuj(writer, (byte)(GetFlags() | (GetFlagged() ? 8 : 0)));
	}
}

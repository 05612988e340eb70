/*
 * Reads and writes a payload preceded by its length in one of two forms: a nonzero first byte n
 * means 2n - 1 payload bytes, while a zero first byte is followed by a byte m meaning 2m bytes.
 */
using System.IO;

internal sealed class SizedRecord : BinaryRecord10
{
	private short primaryValue;

	private short secondaryValue;

	internal ItemListRecord2 Payload = new ItemListRecord2();

	public SizedRecord()
	{
	}

	internal short GetPrimaryValue()
	{
		return primaryValue;
	}

	internal void SetPrimaryValue(short value)
	{
		primaryValue = value;
	}

	internal short GetSecondaryValue()
	{
		return secondaryValue;
	}

	internal void SetSecondaryValue(short value)
	{
		secondaryValue = value;
	}

	protected override void ReadContent(BinaryReader r)
	{
		SetPrimaryValue(BinaryHelper.ReadUInt8(r));
		if (GetPrimaryValue() == 0)
		{
			SetSecondaryValue(BinaryHelper.ReadUInt8(r));
		}
		// For example, a first byte of 3 gives 5 bytes, and the bytes 0 then 4 give 8.
		Payload.SetByteLength((GetPrimaryValue() != 0) ? (2 * GetPrimaryValue() - 1) : (2 * GetSecondaryValue()));
		Payload.ReadFrom(r);
	}

	protected override void WriteContent(BinaryWriter w)
	{
		// Writes the one-byte form for odd lengths and the zero-byte form for even lengths. For example, a 5-byte payload is written as 3.
		if (Payload.GetByteLength() % 2 != 0)
		{
			SetPrimaryValue((short)(Payload.GetByteLength() / 2 + 1));
			BinaryHelper.WriteByte(w, GetPrimaryValue());
		}
		else
		{
			SetPrimaryValue(0);
			SetSecondaryValue((short)(Payload.GetByteLength() / 2));
			BinaryHelper.WriteByte(w, GetPrimaryValue());
			BinaryHelper.WriteByte(w, GetSecondaryValue());
		}
		Payload.WriteTo(w);
	}
}

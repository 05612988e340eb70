/*
 * Record whose fields are bit-packed into two 16-bit words around a 32-bit checksum.
 */
using System.IO;

internal sealed class PackedEntry : BinaryRecord10
{
	private short indexValue;
	private bool isActive;
	private uint checksum;
	private short groupId;

	public short GetIndexValue()
	{
		return indexValue;
	}

	public void SetIndexValue(short a)
	{
		indexValue = a;
	}

	public bool GetIsActive()
	{
		return isActive;
	}

	public void SetIsActive(bool a)
	{
		isActive = a;
	}

	public uint GetChecksum()
	{
		return checksum;
	}

	public void SetChecksum(uint a)
	{
		checksum = a;
	}

	public short GetGroupId()
	{
		return groupId;
	}

	public void SetGroupId(short a)
	{
		groupId = a;
	}

	protected override void ReadContent(BinaryReader a)
	{
		ushort num = a.ReadUInt16();
		// The low 12 bits hold the index and bit 12 holds the active flag; index 5 with the flag
		// set is stored as 0x1005.
		indexValue = (short)(num & 0xFFF);
		isActive = ((num >> 12) & 1) == 1;
		checksum = a.ReadUInt32();
		num = a.ReadUInt16();
		// The group id sits in the top 12 bits; the low 4 bits are dropped on read and written as
		// zero.
		groupId = (short)(num >> 4);
	}

	protected override void WriteContent(BinaryWriter a)
	{
		ushort value = (ushort)(indexValue | (isActive ? 4096 : 0));
		a.Write(value);
		a.Write(checksum);
		ushort value2 = (ushort)(groupId << 4);
		a.Write(value2);
	}
}

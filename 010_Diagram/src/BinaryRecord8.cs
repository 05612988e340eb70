/*
 * Holds six integer fields of a fixed-size binary record, with a getter and setter for each, and
 * packs them into a 19-byte array using BitConverter's machine byte order.
 */
using System;

sealed internal class BinaryRecord8
{
	private int typeCode;

	private int dataLength;

	private int identifier;

	private int reserved;

	private short count;

	private short flag;

	public BinaryRecord8(int typeCode, int dataLength, int identifier, int reserved, short count, short flag)
	{
		this.typeCode = typeCode;
		this.dataLength = dataLength;
		this.identifier = identifier;
		this.reserved = reserved;
		this.count = count;
		this.flag = flag;
	}

	public int TypeCode()
	{
		return typeCode;
	}

	public void SetTypeCode(int n)
	{
		typeCode = n;
	}

	public int DataLength()
	{
		return dataLength;
	}

	public void SetDataLength(int n)
	{
		dataLength = n;
	}

	public int Identifier()
	{
		return identifier;
	}

	public void SetIdentifier(int n)
	{
		identifier = n;
	}

	public int Reserved()
	{
		return reserved;
	}

	public void SetReserved(int n)
	{
		reserved = n;
	}

	public short Count()
	{
		return count;
	}

	public void SetCount(short n)
	{
		count = n;
	}

	public short Flag()
	{
		return flag;
	}

	public void SetFlag(short n)
	{
		flag = n;
	}

	/// <summary>
	/// The size is fixed at 19 bytes: four 4-byte ints (16), a 2-byte count (18) and a single flag
	/// byte (19).
	/// </summary>
	public int ByteSize()
	{
		return 19;
	}

	public byte[] ToBytes()
	{
		byte[] array = new byte[ByteSize()];
		int num = 0;
		// The bytes are written in the order Identifier, TypeCode, Reserved, DataLength, count,
		// flag, which differs from the constructor's parameter order.
		Array.Copy(BitConverter.GetBytes(Identifier()), 0, array, num, 4);
		num += 4;
		Array.Copy(BitConverter.GetBytes(TypeCode()), 0, array, num, 4);
		num += 4;
		Array.Copy(BitConverter.GetBytes(Reserved()), 0, array, num, 4);
		num += 4;
		Array.Copy(BitConverter.GetBytes(DataLength()), 0, array, num, 4);
		num += 4;
		Array.Copy(BitConverter.GetBytes(count), 0, array, num, 2);
		num += 2;
		// The cast keeps only the low byte of the flag; for example, 0x0102 is written as 0x02.
		array[num] = (byte)Flag();
		return array;
	}
}

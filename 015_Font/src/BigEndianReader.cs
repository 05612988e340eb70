/// <summary>
/// Reads big-endian integers from a byte array, moving one position cursor forward by the size of
/// each value read; only SetPosition checks bounds, so reads past the end fail at the array access.
/// </summary>
internal sealed class BigEndianReader
{
	private int pos;
	private byte[] data;
	
	public BigEndianReader(byte[] data)
	{
		this.data = data;
	}
	
	public int GetPosition()
	{
		return pos;
	}
	
	public void  SetPosition(int pos)
	{
		// The position may equal the length, which leaves the reader at the end with nothing left
		// to read.
		if (pos < 0)
			throw new System.ArgumentException(StringDecoder.GetString(1905219409));
		if (pos > data.Length)
			throw new System.ArgumentException(StringDecoder.GetString(1905219449));
		this.pos = pos;
	}
	
	public int GetLength()
	{
		return data.Length;
	}
	
	public long ReadInt64()
	{
		// Reads the high word first, so bytes 00 00 00 01 00 00 00 02 give 0x0000000100000002.
		ulong ch1 = (ulong) ((ulong) ReadUInt32() << 32);
		ulong ch2 = (ulong) ((ulong) ch1 | ReadUInt32());
		return (long) ch2;
	}
	
	public uint ReadUInt32()
	{
		// A high word of 0x8000 shifts into a negative int, and the uint cast turns it back into
		// 0x80000000.
		int ch1 = ReadUInt16() << 16;
		int ch2 = ch1 | ReadUInt16();
		return (uint) ch2;
	}
	
	public int ReadInt32()
	{
		int res = data[pos] << 24 | data[pos + 1] << 16 | data[pos + 2] << 8 | data[pos + 3];
		pos += 4;
		return res;
	}
	
	public ushort ReadUInt16()
	{
		ushort res = (ushort) (data[pos] << 8 | data[pos + 1]);
		pos += 2;
		return res;
	}
	
	public short ReadInt16()
	{
		// The cast reads the 16 bits as signed, so bytes FF FE give -2.
		short res = (short) (data[pos] << 8 | data[pos + 1]);
		pos += 2;
		return res;
	}
	
	public byte ReadByte()
	{
		byte res = data[pos];
		pos += 1;
		return res;
	}
}

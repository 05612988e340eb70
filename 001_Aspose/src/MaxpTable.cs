/*
 * Holds a table header made of a 32-bit magic and a 16-bit flags field, followed by thirteen
 * 16-bit values for magic 0x00010000. For magic 0x00005000 the values stay zero and nothing more
 * is read, and any other magic throws NotSupportedException. Fields are read with a little-endian
 * reader but written back with a big-endian writer in the same order; only flags can be changed
 * after construction.
 */
using System.IO;

internal sealed class MaxpTable
{
	internal readonly uint Magic;
	private ushort flags;
	internal readonly ushort Value01;
	internal readonly ushort Value02;
	internal readonly ushort Value03;
	internal readonly ushort Value04;
	internal readonly ushort Value05;
	internal readonly ushort Value06;
	internal readonly ushort Value07;
	internal readonly ushort Value08;
	internal readonly ushort Value09;
	internal readonly ushort Value10;
	internal readonly ushort Value11;
	internal readonly ushort Value12;
	internal readonly ushort Value13;

	/// <summary>
	/// Reads 6 bytes for magic 0x00005000 and 32 for 0x00010000; an unsupported magic throws after
	/// its first 6 bytes have been consumed.
	/// </summary>
	internal MaxpTable(LittleEndianReader reader)
	{
		Magic = reader.ReadUInt32Le();
		flags = reader.ReadUInt16Le();
		if (Magic == 0x00005000u)
		{
			Value01 = 0;
			Value02 = 0;
			Value03 = 0;
			Value04 = 0;
			Value05 = 0;
			Value06 = 0;
			Value07 = 0;
			Value08 = 0;
			Value09 = 0;
			Value10 = 0;
			Value11 = 0;
			Value12 = 0;
			Value13 = 0;
			return;
		}
		if (Magic != 0x00010000u)
		{
			throw new System.NotSupportedException(StringTable.Get(-301301322));
		}
		Value01 = reader.ReadUInt16Le();
		Value02 = reader.ReadUInt16Le();
		Value03 = reader.ReadUInt16Le();
		Value04 = reader.ReadUInt16Le();
		Value05 = reader.ReadUInt16Le();
		Value06 = reader.ReadUInt16Le();
		Value07 = reader.ReadUInt16Le();
		Value08 = reader.ReadUInt16Le();
		Value09 = reader.ReadUInt16Le();
		Value10 = reader.ReadUInt16Le();
		Value11 = reader.ReadUInt16Le();
		Value12 = reader.ReadUInt16Le();
		Value13 = reader.ReadUInt16Le();
	}

	internal ushort Flags()
	{
		return flags;
	}

	internal void Flags(ushort value)
	{
		flags = value;
	}

	internal void WriteTo(BigEndianWriter writer)
	{
		writer.WriteUInt32(Magic);
		writer.WriteUInt16(flags);
		// Mirrors the constructor's short form, so a table with magic 0x00005000 writes back as 6
		// bytes and its zero values are not emitted.
		if (Magic == 0x00005000u)
		{
			return;
		}
		writer.WriteUInt16(Value01);
		writer.WriteUInt16(Value02);
		writer.WriteUInt16(Value03);
		writer.WriteUInt16(Value04);
		writer.WriteUInt16(Value05);
		writer.WriteUInt16(Value06);
		writer.WriteUInt16(Value07);
		writer.WriteUInt16(Value08);
		writer.WriteUInt16(Value09);
		writer.WriteUInt16(Value10);
		writer.WriteUInt16(Value11);
		writer.WriteUInt16(Value12);
		writer.WriteUInt16(Value13);
	}

	/// <summary>
	/// Flush runs before the stream is returned so that any bytes still held by the writer reach
	/// it; the stream's position is not reset here.
	/// </summary>
	internal MemoryStream ToBytes()
	{
		MemoryStream stream = new MemoryStream();
		BigEndianWriter writer = new BigEndianWriter(stream);
		WriteTo(writer);
		writer.Flush();
		return stream;
	}
}

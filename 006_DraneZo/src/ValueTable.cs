using System.Collections.Generic;

internal sealed class ValueTable : NamedObject2
{
	private List<ushort> values;

	private ushort format;

	private uint crc;

	internal ValueTable(long offset, string name) : base(offset, name)
	{
		values = new List<ushort>();
	}

	/// <summary>
	/// Cast to ushort: more than 65535 values would wrap.
	/// </summary>
	public ushort GetCount()
	{
		return (ushort)values.Count;
	}

	public ushort this[int index]
	{
		get
		{
			return values[index];
		}
	}

	public ushort[] GetValues()
	{
		// Returns a copy, so callers cannot change the stored list.
		return values.ToArray();
	}

	internal uint GetCrc()
	{
		return crc;
	}

	internal void SetCrc(uint value)
	{
		crc = value;
	}

	internal override void Read(BigEndianReader reader)
	{
		// Seeks to the offset held in Checksum before reading the format and then the list.
		reader.Seek(Checksum);
		format = reader.ReadUInt16();
		values = BinaryRecordBase.ReadUShortList(reader);
	}
}

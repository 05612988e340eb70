/*
 * Record holding a list of 16-bit values read with a BigEndianReader2. ReadFrom seeks to Position,
 * reads one reserved ushort, then reads the list through TableBase.ReadUInt16List.
 */
using System.Collections.Generic;

internal sealed class ValueRecord2 : BaseRecord
{
	private List<ushort> values;
	private ushort reserved;
	/// <summary>
	/// Only SetOffset and GetOffset touch this field; ReadFrom leaves it as it is.
	/// </summary>
	private uint offset;
	internal ValueRecord2(long position, string tag) : base(position, tag)
	{
		values = new List<ushort>();
	}
	/// <summary>
	/// The cast wraps for lists longer than 65535 items.
	/// </summary>
	internal ushort GetCount() => (ushort)values.Count;
	[System.Runtime.CompilerServices.IndexerName("Value")]
	internal ushort this[int index]
	{
		get
		{
			return values[index];
		}
	}
	internal ushort[] ToValueArray() => values.ToArray();
	internal uint GetOffset() => offset;
	internal void SetOffset(uint value)
	{
		offset = value;
	}

	public override void ReadFrom(BigEndianReader2 reader)
	{
		reader.Seek(Position);
		reserved = reader.ReadUInt16();
		values = TableBase.ReadUInt16List(reader);
	}
}

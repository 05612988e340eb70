/*
 * Parses an sfnt font header from a byte array with a big-endian reader: the version, the table
 * count and three 16-bit search fields. It then reads one 16-byte record per declared table,
 * holding a tag, checksum, offset and length, and keeps every record except those tagged
 * FourCc.KnownTag25.
 */
using System;
using System.Collections.Generic;

sealed internal class SfntReader
{
	#region Fields
	
	public uint Version;
	public UInt16 TableCount;
	public UInt16 SearchRange;
	public UInt16 EntrySelector;
	public UInt16 RangeShift;
	public TableRecord2[] Tables;

	#endregion Fields

	/// <summary>
	/// Reads font from raw data
	/// </summary>
	/// <param name="rawBytes">The raw bytes</param>
	public SfntReader(byte[] rawBytes)
	{
		var reader = new BigEndianReader(rawBytes);

		this.Version = reader.ReadUInt32();
		this.TableCount = reader.ReadUInt16();
		this.SearchRange = reader.ReadUInt16();
		this.EntrySelector = reader.ReadUInt16();
		this.RangeShift = reader.ReadUInt16();

		List<TableRecord2> records = new List<TableRecord2>((int)this.TableCount);
		for (int i = 0; (i < this.TableCount); i++)
		{
			TableRecord2 record = new TableRecord2();
			record.Tag = FourCc.UInt32ToFourCc(reader.ReadUInt32());
			record.Checksum = reader.ReadUInt32();
			record.Offset = reader.ReadUInt32();
			record.Length = reader.ReadUInt32();
			
			// Records with this tag are read but dropped, so the reader still advances past them.
			if (record.Tag != FourCc.KnownTag25)
			{
				records.Add(record);
			}
		}

		// TableCount is rewritten to match Tables. For example, 12 declared tables with one
		// dropped leave 11.
		this.TableCount = (ushort)records.Count;
		this.Tables = records.ToArray();
	}
}

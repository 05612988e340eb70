using System;
using Aspose.Cells;

/// <summary>
/// Serialises a protected range as record type 680. The layout is a 4-byte block header, then the
/// area list with a 4-byte count and 16 bytes per area, then the name at 4 + 2 bytes per character,
/// then 4 skipped bytes, then the block.
/// </summary>
internal sealed class ProtectedRangeRecord : RecordBase {
	internal ProtectedRangeRecord(ProtectedRange range) {
		RecordType = 680;

		DataBlock cellArea = range.GetBlock ();
		int len = 8;
		len += range.AreaList.Count * 16;
		len += ShapeDataPacket.MeasureBlock (cellArea);
		len += 4 + range.Name.Length * 2;
		len += 4;
		Data = new byte[len];

		int offset = 0;
		Array.Copy (BitConverter.GetBytes (cellArea.Header), 0, Data, offset, 4);
		offset += 4;
		//refsCount
		BinaryRecordCodec.WriteCellAreaList(range.AreaList, this.Data, offset);
		offset += 4 + range.AreaList.Count * 16;
		offset = BinaryRecordCodec.WriteEmptyableString(this.Data, offset, range.Name);
		offset += 4;
		offset = ShapeDataPacket.WriteBlock (cellArea, Data, offset);
	}
}

/*
 * Builds a record of type 161 whose 16-byte payload is an encoded cell area.
 */
using Aspose.Cells;

#pragma warning disable 1591

internal sealed class AutoFilterRecord3 : RecordBase
{
	internal AutoFilterRecord3(CellArea area)
	{
		recordType = 161;
		recordData = new byte[16];
		BinaryRecordCodec.WriteCellArea(area, recordData, 0);
	}
}
#pragma warning restore 1591

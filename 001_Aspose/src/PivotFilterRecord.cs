/*
 * Serializes a pivot filter as record type 601: a 30-byte fixed header of six ints, four 0xFF
 * bytes and a flag word, followed by each string that is present.
 */
using System;
using Aspose.Cells.Pivot;

internal sealed class PivotFilterRecord : RecordBase
{
    internal PivotFilterRecord(PivotFilter pivotFilter) {
        this.RecordType = 601;
        // Each non-null string is sized as two bytes per char plus four; e.g. a name "Top" alone
        // gives 30 + 3 × 2 + 4 = 40 bytes.
        int size = 30;
        if (pivotFilter.filterName != null) {
            size += pivotFilter.filterName.Length * 2 + 4;
        }
        if (pivotFilter.stringValue1 != null) {
            size += pivotFilter.stringValue1.Length * 2 + 4;
        }
        if (pivotFilter.stringValue2 != null) {
            size += pivotFilter.stringValue2.Length * 2 + 4;
        }
        this.Data = new byte[size];
        Array.Copy(BitConverter.GetBytes(pivotFilter.FieldIndex), 0, this.Data, 0, 4);
        Array.Copy(BitConverter.GetBytes(pivotFilter.memberPropertyFieldIndex), 0, this.Data, 4, 4);
        Array.Copy(BitConverter.GetBytes(FormatCodeConverter.PivotFilterToCode(pivotFilter.FilterType)), 0, this.Data, 8, 4);
        Array.Copy(BitConverter.GetBytes(pivotFilter.EvaluationOrder), 0, this.Data, 12, 4);
        Array.Copy(BitConverter.GetBytes(pivotFilter.filterId), 0, this.Data, 16, 4);
        Array.Copy(BitConverter.GetBytes(pivotFilter.measureFieldIndex), 0, this.Data, 20, 4);
        this.Data[24] = 255;
        this.Data[25] = 255;
        this.Data[26] = 255;
        this.Data[27] = 255;
        // Flag bits record which strings follow: 0x1 for the name, 0x4 for the first value and 0x8
        // for the second; an empty but non-null string still sets its bit.
        short flags = 0;
        if (pivotFilter.filterName != null) {
            flags |= 0x1;
        }
        if (pivotFilter.stringValue1 != null) {
            flags |= 0x4;
        }
        if (pivotFilter.stringValue2 != null) {
            flags |= 0x8;
        }
        Array.Copy(BitConverter.GetBytes(flags), 0, this.Data, 28, 2);
        // Strings are appended in the same order as the flag bits, and each write returns the
        // offset just past what it wrote.
        int offset = 30;
        if (pivotFilter.filterName != null) {
            offset = BinaryRecordCodec.WriteEmptyableString(this.Data, offset, pivotFilter.filterName);
        }
        if (pivotFilter.stringValue1 != null) {
            offset = BinaryRecordCodec.WriteEmptyableString(this.Data, offset, pivotFilter.stringValue1);
        }
        if (pivotFilter.stringValue2 != null) {
            offset = BinaryRecordCodec.WriteEmptyableString(this.Data, offset, pivotFilter.stringValue2);
        }
    }
}

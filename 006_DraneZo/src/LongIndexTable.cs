/// <summary>
/// Specializes gtb for a table of long offsets and PayloadRecord records, calling bujn(8) at
/// construction. ComputeSize counts each offset as 4 bytes and each record as 8, so 2 offsets and 3
/// records give 32. ReadRecord lets a PayloadRecord read itself, then moves the stream to the
/// record's start plus bujm(). The next read therefore begins at that fixed stride, whatever the
/// record consumed.
/// </summary>
internal sealed class LongIndexTable : gtb {
    internal LongIndexTable(long a) : base(a) {
        bujn(8L);
    }
    internal int ComputeSize() {
        return GetOffsets().Count * 4 + GetRecords().Count * 8;
    }
    internal System.Collections.Generic.List<long> GetOffsets() {
        return buji;
    }
    internal System.Collections.Generic.List<RecordBase> GetRecords() {
        return bujk;
    }
    protected override object ReadPayload(System.IO.BinaryReader a) {
        return BinaryHelper.dyue(a);
    }
    protected override object ReadRecord(System.IO.BinaryReader a) {
        long b = a.BaseStream.Position;
        PayloadRecord c = new PayloadRecord();
        c.__ncc97784028a2a2ffc65b1930(a);
        a.BaseStream.Position = b + bujm();
        return c;
    }
    protected override void __n783dfd9dabb9635045151f77(System.IO.BinaryWriter a, object b) {
        BinaryHelper.dyuh(a, (long)b);
    }
    protected override void WriteRecord(System.IO.BinaryWriter a, object b) {
        PayloadRecord c = (PayloadRecord)b;
        c.__ne615c8d6406eccdde53b4a9c(a);
    }
}

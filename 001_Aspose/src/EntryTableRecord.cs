/// <summary>
/// Serializes a collection into a record of type 0x0439: a 4-byte entry count, then for each entry
/// its SheetIndex as 4 bytes followed by its bcuy string.
/// </summary>
internal sealed class EntryTableRecord : RecordBase
{
    internal EntryTableRecord(PivotTableCollection2 hyperlinkes)
    {
        this.syh = 0x0439;
        // The size is computed before allocating. Each entry takes 4 bytes for the index, plus 4
        // bytes and two per character for the string; for example, bcuy "AB" gives 4 + 4 + 4 = 12
        // bytes.
        int length = 4;
        int c = hyperlinkes.Count;
        for (int i = 0; i < c; i++)
        {
            length += 4;
            length += hyperlinkes[i].bcuy.Length * 2 + 4;
        }
        this.syg = new byte[length];
        System.Array.Copy(System.BitConverter.GetBytes(c), 0, this.syg, 0, 4);
        PivotTableReference hyperlink = null;
        int offset = 4;
        for (int i = 0; i < c; i++)
        {
            hyperlink = (PivotTableReference)hyperlinkes[i];
            System.Array.Copy(System.BitConverter.GetBytes(hyperlink.SheetIndex), 0, this.syg, offset, 4);
            offset += 4;
            offset = BinaryRecordCodec.WriteEmptyableString(this.syg, offset, hyperlink.bcuy);
        }
    }
}

/// <summary>
/// Parses a table directory from bytes through pkj: a signature, four header fields, then
/// EntryCount records of four values each. An entry whose decoded name equals abeh.gyul is dropped.
/// EntryCount is then rewritten to the number kept, so it can be smaller than the value read.
/// </summary>
internal sealed class TableDirectory {
    public uint Signature;
    public ushort EntryCount;
    public ushort SearchRange;
    public ushort EntrySelector;
    public ushort RangeShift;
    public HeaderInfo[] Entries;
    public TableDirectory(byte[] a) {
        pkj b = new pkj(a);
        Signature = b.eadg();
        EntryCount = b.eadi();
        SearchRange = b.eadi();
        EntrySelector = b.eadi();
        RangeShift = b.eadi();
        System.Collections.Generic.List<HeaderInfo> c = new System.Collections.Generic.List<HeaderInfo>(EntryCount);
        for (int d = 0; d < EntryCount; d++) {
            HeaderInfo e = new HeaderInfo();
            e.Name = abeh.gyvk(b.eadg());
            e.dyke = b.eadg();
            e.Size = b.eadg();
            e.Flags = b.eadg();
            if (e.Name != abeh.gyul) {
                c.Add(e);
            }
        }
        EntryCount = (ushort)c.Count;
        Entries = c.ToArray();
    }
}

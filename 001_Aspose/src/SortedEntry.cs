/// <summary>
/// Holds a sort key and a position read from a token stream. ReadFrom fills one entry, and
/// SortByKey orders a list of entries by key.
/// </summary>
internal sealed class SortedEntry {
    internal uint SortKey;
    internal uint Position;
    public SortedEntry() {
    }
    /// <summary>
    /// This is an in-place insertion sort, and entries with equal keys keep their order because
    /// only strictly greater keys shift right.
    /// </summary>
    internal static void SortByKey(System.Collections.Generic.List<SortedEntry> list) {
        for (int i = 1; i < list.Count; i++) {
            SortedEntry entry = list[i];
            int j = i - 1;
            for (; j >= 0 && list[j].SortKey > entry.SortKey; j--) {
                list[j + 1] = list[j];
            }
            list[j + 1] = entry;
        }
    }
    /// <summary>
    /// Token kind 0 ends the entry, kinds 1 and 2 set the key and the position, and other kinds go
    /// to bqyq. Fields that are never read stay 0.
    /// </summary>
    internal static SortedEntry ReadFrom(RecordReader4 reader) {
        SortedEntry entry = new SortedEntry();
        reader.bqzm();
        while (true) {
            ParseToken token;
            token = reader.bqyr();
            switch (token.Kind) {
                case 0:
                    return entry;
                case 1:
                    entry.SortKey = (uint)reader.bqzd();
                    break;
                case 2:
                    entry.Position = (uint)reader.bqzd();
                    break;
                default:
                    reader.bqyq(token.Payload);
                    break;
            }
        }
    }
}

/// <summary>
/// Pairs two hashtables, named forward and reverse, which start empty for callers to fill.
/// </summary>
internal sealed class LookupTables2 {
    internal System.Collections.Hashtable ForwardTable;
    internal System.Collections.Hashtable ReverseTable;
    internal LookupTables2() {
        ForwardTable = new System.Collections.Hashtable();
        ReverseTable = new System.Collections.Hashtable();
    }
}

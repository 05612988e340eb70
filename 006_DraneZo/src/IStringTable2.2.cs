/// <summary>
/// An indexed, mutable string table with add, set, remove and indexer access that can be serialized
/// to a byte array.
/// </summary>
internal interface IStringTable2 {
    string GetString(int index);
    void SetString(string value, int index);
    void AddString(string value);
    void RemoveAt(int index);
    [System.Runtime.CompilerServices.IndexerName("Item")]
    string this[int index] {
        get;
        set;
    }
    byte[] ToBytes();
}

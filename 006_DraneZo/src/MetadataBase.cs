/// <summary>
/// An abstract binary block that holds an indexed string list, with add, set, remove and indexer
/// access, plus getters for the raw data and the length.
/// </summary>
internal abstract class MetadataBase : IBinaryBlock {
    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GetLength();
    public abstract byte[] GetData();
    public abstract string GetString(int index);
    public abstract void AddString(string value);
    /// <summary>
    /// SetString takes the value before the index, the same order IStringTable2 uses.
    /// </summary>
    public abstract void SetString(string value, int index);
    public abstract void RemoveAt(int index);
    [System.Runtime.CompilerServices.IndexerName("Item")]
    public abstract string this[int index] {
        get;
        set;
    }

}

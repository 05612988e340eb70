/// <summary>
/// Declares an indexed string list with get and set, removal by value or index, and byte export.
/// </summary>
internal interface IStringArray {
    string GetValue(int itemIndex);
    void SetValue(string value, int itemIndex);
    void Remove(string format);
    void RemoveAt(int nItem);
    [System.Runtime.CompilerServices.IndexerName("Item")]
    string this[int index] {
        get;
        set;
    }
    byte[] ToBytes();
}

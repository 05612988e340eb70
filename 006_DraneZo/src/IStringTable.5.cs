/// <summary>
/// Indexed string table with add, remove and set, plus a byte form; note that SetItem takes the
/// value before the index.
/// </summary>
internal interface IStringTable
{
    string   GetItem(int index);
    void   SetItem(string value, int index);
    void   AddItem(string value);
    void   RemoveItem(int index);

    [System.Runtime.CompilerServices.IndexerName("Item")]
    string   this[int index] { get; set; }
    byte[]   GetBytes();
}

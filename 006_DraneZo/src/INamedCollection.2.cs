/// <summary>
/// Indexed collection of IAttributeSet entries that can also be found by name, with switchable case
/// sensitivity.
/// </summary>
internal interface INamedCollection
{
    void   SetCaseSensitive(bool caseSensitive);
    int     GetCount();

    [System.Runtime.CompilerServices.IndexerName("Item")]
    IAttributeSet this[int index] { get; }
    IAttributeSet Find(string name);
}

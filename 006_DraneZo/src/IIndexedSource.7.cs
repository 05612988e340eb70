/// <summary>
/// Provides keyed lookup plus positional access to items, entries and slots by index.
/// </summary>
internal interface IIndexedSource
{
    IDocumentBuilder3 Lookup(qcf key);
    vdy GetItemAt(int index);
    vdy GetEntryAt(int index);
    pzv GetSlot(int index);
}

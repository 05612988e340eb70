/// <summary>
/// Indexed object store combining rao and IValueReader. It has a get/set indexer named Item, plus
/// RemoveAt, MoveBy, Clear, and text and format output.
/// </summary>
internal interface IIndexedStore2 : rao, IValueReader
{
    object Resolve<T>();
    string Format(string format);
    void Clear();
    void MoveBy(int index, int offset);
    string GetText();
    string GetSummary();
    void RemoveAt(int index);
    [System.Runtime.CompilerServices.IndexerName("Item")]
    object this[int index] { get; set; }
}

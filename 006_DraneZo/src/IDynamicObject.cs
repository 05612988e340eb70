/// <summary>
/// Property accessor with formatting, text and tag reads, range and index selection, and an int
/// indexer named Value.
/// </summary>
internal interface IDynamicObject : IPropertyAccessor, IAccessor
{
    object GetAs<T>();

    string Format(string format);

    void Reset();

    void SetRange(int start, int end);

    string GetText();

    string GetTag();

    void Select(int index);

    [System.Runtime.CompilerServices.IndexerName("Value")]
    object this[int index]
    {
        get;
        set;
    }
}

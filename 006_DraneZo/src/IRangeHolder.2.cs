/// <summary>
/// A keyed PDF object holding a long minimum, maximum and step, an enabled state and a size, a
/// settable parent item, and sub-ranges read by offset and length.
/// </summary>
interface IRangeHolder : IPdfObject, IKeyedSource {
    long GetMinimum();

    void SetMinimum(long value);

    long GetMaximum();

    void SetMaximum(long value);

    long GetStep();

    ITextReader GetStyle();

    bool IsEnabled();

    IAttributeMap3 GetOwner3();

    long GetSize();

    IListNode GetAt(int offset, int length);

    IAttributeMap3 GetParentItem();

    void SetParentItem(IAttributeMap3 parent);

    void Reset();
}

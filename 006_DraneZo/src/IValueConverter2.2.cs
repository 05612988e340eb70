/// <summary>
/// Object-level value contract keyed by aafj source types. Conversion runs from a source, to a
/// target, with a cursor and context, or by index with an optional name or text. It creates default
/// and empty values, and it copies, combines, assigns and replaces values. It also gets and sets
/// size, name, source types, index, items and values at positions, and fills a counted range
/// starting at an index with one item.
/// </summary>
internal interface IValueConverter2 {
    object ConvertFromSource(aafj source);
    object ConvertToTarget(object value);
    object CreateDefault(object value);
    object CreateEmpty();
    object ConvertWithContext(ITextRangeCursor cursor, aafj sourceType, aafj targetType, zlc context);
    bool IsConvertible(object value);
    void Assign(object target, object value);
    object Combine(object first, object second);
    object CopyValue(object value);
    int GetHashCodeOf(object value);
    object CombineWithSource(aafj source, object value);
    object ConvertIndexed(int index, aafj source);
    object ConvertIndexedNamed(int index, aafj source, string name);
    object ConvertIndexedText(int index, string text);
    int GetSize(object value);
    void SetSize(object value, int size);
    string GetName(object value);
    void SetName(object value, string name);
    aafj GetSourceType(object value);
    void SetSourceTypes(object value, aafj sourceType, aafj targetType);
    int GetOrdinal(object value);
    int GetWidth(object value);
    object GetItemAt(object value, int index);
    void SetItemAt(object value, int index, object item);
    object GetValueAt(object value, int index);
    int GetLength(object value);
    object GetRaw(object value);
    void Replace(object target, object value);
    int GetIndex(object value);
    void SetIndex(object value, int index);
    void FillRange(object value, int start, int count, object item);
}

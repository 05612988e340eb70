/// <summary>
/// Generic operations on untyped values. They create, wrap and unwrap, copy, pair, flatten and
/// merge values, and read elements by ElementKey, index or name. Container-style calls report
/// length, rank, size, capacity and sign. Other calls change contents through Append, SetAt,
/// Resize, Truncate, Splice, Replace and Rename. Every value crosses this contract as object, so
/// the compiler checks none of the argument types.
/// </summary>
internal interface IObjectOps
{
    object GetElement(ElementKey key);

    object Wrap(object value);

    object Unwrap(object value);

    object Create();

    object Combine(IPatternSource pattern, ElementKey first, ElementKey second, CombineMode mode);

    bool Contains(object value);

    void Append(object target, object value);

    object Pair(object first, object second);

    object Copy(object value);

    int IndexOf(object value);

    object Pair(ElementKey key, object value);

    object GetElement(int index, ElementKey key);

    object GetElement(int index, ElementKey key, string name);

    object GetElement(int index, string name);

    int Length(object value);

    void Resize(object value, int size);

    string Describe(object value);

    void Rename(object value, string name);

    ElementKey Fetch(object value);

    void Replace(object value, ElementKey oldKey, ElementKey newKey);

    int GetRank(object value);

    int GetSize(object value);

    object GetAt(object value, int index);

    void SetAt(object target, int index, object value);

    object Extract(object value, int index);

    int Sign(object value);

    object Flatten(object value);

    void Merge(object target, object source);

    int GetCapacity(object value);

    void Truncate(object value, int length);

    void Splice(object target, int start, int count, object items);
}

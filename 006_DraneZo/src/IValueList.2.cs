/// <summary>
/// Indexed counter of T values with get, first, a description of two values, and replacement within
/// a start and count range.
/// </summary>
internal interface IValueList<T> : IIndexedCounter {
    T ElementAt(int index);
    T First();
    IGlyphLayout Info();
    IPdfNodeList Kind();
    void SetFlag(bool flag);
    T Get(int index);
    string Describe(T first, T second);
    void Replace(T target, int start, int count, T replacement);
}

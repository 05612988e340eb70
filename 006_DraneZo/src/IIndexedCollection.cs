/// <summary>
/// Collection of T0 with counter state. It offers indexed and current access, range formatting, a
/// read-only switch, and replacement of a counted span that starts at an index.
/// </summary>
internal interface IIndexedCollection<T0> : ICounterState
{
    T0 GetAt(int index);

    T0 GetCurrent();

    EvaluationHost GetEnumerator();

    IExpressionTree GetView();

    void SetReadOnly(bool readOnly);

    T0 GetItem(int index);

    string FormatRange(T0 first, T0 last);

    void Replace(T0 item, int start, int count, T0 replacement);
}

/// <summary>
/// Cursor over T with MoveNext, GetCurrent and Reset, shaped like an enumerator but not disposable.
/// </summary>
internal interface ICursor<T>
{
    bool MoveNext();

    T GetCurrent();

    void Reset();
}

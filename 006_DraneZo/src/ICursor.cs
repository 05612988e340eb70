/// <summary>
/// Declares a resettable forward cursor: call MoveNext, then GetCurrent.
/// </summary>
internal interface ICursor<T> {
    bool MoveNext();
    T GetCurrent();
    void Reset();
}

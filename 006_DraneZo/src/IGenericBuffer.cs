/// <summary>
/// Cursor over T positions with start and end lookup by index, range formatting, a tracking toggle,
/// and Move of an offset and length span to a target.
/// </summary>
internal interface IGenericBuffer<T> : ICursor {
    T GetEndAt(int index);
    T GetCurrent();
    IRangeFormatter GetFormatter();
    NodeTree GetTree();
    void SetTracking(bool value);
    T GetStartAt(int index);
    string FormatRange(T start, T end);
    void Move(T source, int offset, int length, T target);
}

/// <summary>
/// Index cursor over items of type T, with item lookup, tree and editor access, locking, range text
/// and range moves.
/// </summary>
internal interface IRepository<T> : IIndexCursor
{
    T GetItem(int index);
    T GetCurrent();
    INodeTree GetTree();
    ITreeEditor GetEditor();
    void SetLocked(bool value);
    T GetAt(int index);
    string GetRangeText(T start, T end);
    void MoveRange(T source, int start, int count, T target);
}

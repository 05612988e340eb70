/// <summary>
/// Cursor over a target, with an integer index that can be read and set.
/// </summary>
internal interface IIndexedCursor
{
    CursorTarget GetTarget();
    int GetIndex();
    void SetIndex(int p0);
}

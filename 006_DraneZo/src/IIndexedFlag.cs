/// <summary>
/// Extends ITimeSpanHolder with a settable integer index and boolean flag.
/// </summary>
internal interface IIndexedFlag : ITimeSpanHolder
{
int GetIndex();
void SetIndex(int index);
bool IsFlagged();
void SetFlagged(bool flagged);
}

/// <summary>
/// Extends a text buffer with a count, a reset and a commit operation.
/// </summary>
internal interface ICommitTarget : ITextBuffer3
{
    int GetCount();
    void Reset();
    void Commit();
}

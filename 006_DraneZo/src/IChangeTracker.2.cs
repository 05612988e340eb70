/// <summary>
/// Tracks edits: reports open and dirty state, returns the Changes, and flushes.
/// </summary>
internal interface IChangeTracker
{
    void Flush();
    bool IsOpen();
    bool IsDirty();
    Changes GetChanges();
}

/// <summary>
/// Refreshable queue of reference types with empty, full and running checks and lock, pause and
/// running setters.
/// </summary>
internal interface IQueue<T> : IRefreshable<T> where T : class
{
    bool IsEmpty();
    void SetLocked(bool locked);
    bool IsFull();
    void SetPaused(bool paused);
    bool IsRunning();
    void SetRunning(bool running);
}

/// <summary>
/// State machine with active and running flags, indexed IDocumentInfo items, reset, cloning and
/// copying from another instance.
/// </summary>
internal interface IStateMachine
{
    int GetState();
    bool IsActive();
    void SetActive(bool p0);
    bool IsRunning();
    void SetRunning(bool p0);
    void Add(IDocumentInfo p0);
    IDocumentInfo GetCurrent();
    IDocumentInfo GetAt(int p0);
    void Reset();
    IStateMachine Clone();
    void CopyFrom(IStateMachine p0);
}

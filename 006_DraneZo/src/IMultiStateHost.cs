/// <summary>
/// Disposable event-raising node holding a state count, an active and a default QuadPoint state, an
/// enabled flag, and a minimum and maximum, each with a getter and setter.
/// </summary>
internal interface IMultiStateHost : IEventSource, ISpanCollection, IDocumentNode5, System.IDisposable
{
    int GetStateCount();
    void SetStateCount(int count);

    QuadPoint GetActiveState();
    void SetActiveState(QuadPoint state);

    bool IsEnabled();
    void SetEnabled(bool enabled);

    int GetMinimum();
    void SetMinimum(int minimum);

    int GetMaximum();
    void SetMaximum(int maximum);

    QuadPoint GetDefaultState();
    void SetDefaultState(QuadPoint state);
}

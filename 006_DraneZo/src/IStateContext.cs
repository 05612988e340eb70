/// <summary>
/// Context with active and locked flags that exposes a pqe and a bhn and is released through
/// Release.
/// </summary>
internal interface IStateContext
{
    pqe GetContext();

    bhn GetScope();

    bool IsActive();

    bool IsLocked();

    void Release();
}

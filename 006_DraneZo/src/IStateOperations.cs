/// <summary>
/// Begin, end, suspend, resume and cancel an operation.
/// </summary>
internal interface IStateOperations
{
    void Begin();

    void End();

    void Suspend();

    void Resume();

    void Cancel();
}

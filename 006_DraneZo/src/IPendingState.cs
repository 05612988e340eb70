/// <summary>
/// Reports whether something is pending and offers a Resolve call.
/// </summary>
internal interface IPendingState
{
    bool IsPending();
    void Resolve();
}

/// <summary>
/// Attach, detach and reset operations, each taking one jaf value.
/// </summary>
internal interface IObserverRegistry
{
    void Attach(jaf value);
    void Detach(jaf value);
    void Reset(jaf value);
}

/// <summary>
/// Lets callers add and remove pee listeners, one per call.
/// </summary>
interface IEventSink
{
    
    void AddListener(pee p0);
    
    void RemoveListener(pee p0);
}

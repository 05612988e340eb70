/// <summary>
/// Picks one Symbol from an array through a NodeResolver, and reports its priority, its queue and
/// whether it is idle.
/// </summary>
internal interface IScheduler
{
    int GetPriority();
    IDimensionSource GetQueue();
    Symbol Schedule(Symbol[] p0, NodeResolver p1);
    bool IsIdle();
}

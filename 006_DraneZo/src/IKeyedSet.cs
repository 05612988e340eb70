/// <summary>
/// IBufferPool over reference types that exposes a settable fow collection and a settable fgi map.
/// </summary>
internal interface IKeyedSet<T0> : IBufferPool<T0> where T0: class
{
    fow<T0> GetCollection();
    void SetCollection(fow<T0> p0);
    fgi<T0> GetMap();
    void SetMap(fgi<T0> p0);
}

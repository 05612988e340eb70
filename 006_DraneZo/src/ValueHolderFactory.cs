/// <summary>
/// Generic factory. The class constraint limits T to reference types.
/// </summary>
internal abstract class ValueHolderFactory
{
    public abstract ValueHolder2<T> Create<T>(iek<T> source)
        where T : class;
}

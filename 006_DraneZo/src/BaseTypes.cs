/// <summary>
/// Abstract bases whose members are all abstract: a component sink for HandledComponent, a name
/// list that also exposes its binary bytes, an alignment validator and a provider source.
/// </summary>
internal abstract class TypedHandlerBase : IComponentSink<HandledComponent>
{
    public abstract void Connect(ComponentPort<HandledComponent> port);
}

internal abstract class ConfigurableBase : IBinaryData
{
    public abstract int GetLength();

    public abstract byte[] GetBytes();

    public abstract string GetName(int index);

    public abstract void Add(string name);

    public abstract void Insert(string name, int index);

    public abstract void RemoveAt(int index);

    /// <summary>
    /// The indexer, like GetName, Insert and RemoveAt, addresses names by integer position.
    /// </summary>
    public abstract string this[int index]
    {
        get;
        set;
    }
}

internal abstract class ValidatorBase2
{
    public abstract bool Validate(Alignment alignment);
}

internal abstract class ResourceProviderBase
{
    internal abstract ProviderReference<IBinaryContent> GetProvider();
}

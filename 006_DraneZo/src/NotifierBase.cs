/// <summary>
/// Abstract handler that tests and processes a stream context; Dispatch hands a context to the
/// dispatcher given to SetDispatcher, naming itself as sender, so that setter must run first.
/// </summary>
internal abstract class NotifierBase
{
    private ItemCollection2 dispatcher;

    public abstract bool Accept(StreamContext context);

    public abstract void Process(StreamContext context);

    internal void SetDispatcher(ItemCollection2 dispatcher)
    {
        this.dispatcher = dispatcher;
    }

    protected void Dispatch(StreamContext context)
    {
        dispatcher.DispatchFrom(context, this);
    }
}

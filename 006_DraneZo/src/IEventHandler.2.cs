/// <summary>
/// Handles a result source and accepts an event sink, through two separate methods.
/// </summary>
internal interface IEventHandler
{
    void Handle(IResultSource2 source);

    void Accept(IEventSink sink);
}

/// <summary>
/// Attaches an item appender to a collector, which is itself disposable.
/// </summary>
internal interface IEventCollector : System.IDisposable
{
    void Attach(IItemAppender appender);
}

/// <summary>
/// Adds or removes an annotation sink through a matching Subscribe and Unsubscribe pair.
/// </summary>
internal interface IEventSubscriber
{
    void Subscribe(IAnnotationSink sink);
    void Unsubscribe(IAnnotationSink sink);
}

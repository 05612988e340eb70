/// <summary>
/// Page renderer contract whose only member registers a subscriber.
/// </summary>
internal interface IPageRenderer2
{
    void Subscribe(ISubscriber subscriber);
}

/// <summary>
/// Lets a subscriber be attached through Subscribe.
/// </summary>
internal interface IRenderable
{
    void Subscribe(ISubscriber subscriber);
}

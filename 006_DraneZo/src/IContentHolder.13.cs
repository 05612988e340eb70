/// <summary>
/// Holds one EventSubscription through a paired setter and getter.
/// </summary>
internal interface IContentHolder
{
    void SetSubscription(EventSubscription subscription);
    EventSubscription GetSubscription();
}

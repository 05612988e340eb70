/// <summary>
/// Keeps an ITextContainer list with add and remove, and takes an IExtendedVisitor through Attach.
/// </summary>
internal interface ICollectionOwner
{
    System.Collections.Generic.List<ITextContainer> GetItems();

    void AddItem(ITextContainer resource);

    void RemoveItem(ITextContainer resource);

    void Attach(IExtendedVisitor f_BrokenLinkNotificationEvent);
}

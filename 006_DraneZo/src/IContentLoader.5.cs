/// <summary>
/// Creates elements and attributes under a ParentNode, and event listeners from a string or object
/// handler.
/// </summary>
internal interface IContentLoader
{
    ElementStore CreateElement(AttrName2 name, ParentNode parent);

    DomAttribute CreateAttribute(AttrName2 name, ParentNode parent);

    IEventListener CreateListener(yk target, string handler);

    IEventListener CreateListener(yk target, object handler);
}

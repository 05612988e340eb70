/// <summary>
/// Creates resource handles and typed Element2 resources from a name and a DomNode, wraps an
/// Element2 as an ISizedElement, and attaches a name to an IMarkup.
/// </summary>
internal interface IResourceFactory
{
    IResourceHandle CreateResource(string name, DomNode node);

    Element2 CreateTypedResource(string name, DomNode node);

    ISizedElement Wrap(Element2 element);

    void Attach(IMarkup markup, string name);
}

/// <summary>
/// Node contract that extends IActionHost and IDocumentNode with getters for root, owner, parent,
/// child, resources and font, plus several named-node collections and an attribute collection.
/// </summary>
internal interface IDocumentNode5 : IActionHost, IDocumentNode
{
    IMeasurable2 GetRoot4();
    IBounds GetOwner();
    IPdfArray GetName();
    IPdfContainer GetStyle();
    INamedNodeCollection GetBounds();
    INamedNodeCollection GetOrigin();
    IAttributeCollection GetAttributeCollection();
    INamedNodeCollection GetAnchor();
    abrx GetResources();
    IMeasurable2 GetParent();
    IMeasurable2 GetChild();
    INamedNodeCollection GetMatrix();
    INamedNodeCollection GetClip();
    INamedItem GetFont();
}

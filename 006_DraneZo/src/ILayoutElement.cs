/*
 * Activatable DOM element carrying layout data: name, kind, owner and parent; position, edges,
 * margins, paddings and size as IDocumentRef values; first, last and all children; previous and
 * next siblings; identity, filter and state. Only metadata, filter and state have setters; the
 * other members are getters or queries, with IsVisible reporting visibility as a bool.
 */
#nullable disable
internal interface ILayoutElement : IActivatable, IDomElement, IObjectNode
{
  INamedItem GetMetadata();

  INamedItem GetParent();

  void SetMetadata(INamedItem p0);

  string GetName();

  IDocumentNode GetKind();

  INamedItem GetOwner();

  IDocumentRef GetWidth();

  DescriptorFlags GetStyle3();

  IRangeValues GetLayout();

  IDocumentRef GetX();

  IDocumentRef GetY();

  IDocumentRef GetLeft();

  IDocumentRef GetTop();

  IDocumentRef GetRight();

  IDocumentRef GetBottom();

  IDocumentRef GetMarginLeft();

  IDocumentRef GetMarginTop();

  IDocumentRef GetPaddingLeft();

  IDocumentRef GetPaddingTop();

  IDocumentRef GetHeight();

  INamedItemCollection GetFirstChild();

  INamedItemCollection GetLastChild();

  INamedItemCollection GetChildren3();

  ElementFilter GetFilter();

  void SetFilter(ElementFilter p0);

  IStyleMap GetPrevious();

  INamedItem GetIdentity();

  IStyleMap GetNext();

  ElementState GetState();

  void SetState(ElementState p0);

  bool IsVisible();
}

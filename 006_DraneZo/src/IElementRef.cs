/// <summary>
/// Node base with getters for its owning document and a numeric property.
/// </summary>
internal interface IElementRef : INodeBase {
  IDocumentRef GetDocument() ; 
  INumericProperty GetProperty () ; 
}

/// <summary>
/// Script-exposed NodeIterator that steps forward and back through document nodes from a reference
/// node, can be detached and is disposable.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Legacy]
[Binding("NodeIterator")]
[ComponentFlags(SpecLevel.Level3)]
internal interface INodeIterator : gtn, System.IDisposable {
  [Binding("referenceNode")]
  IDocumentNode4 ReferenceNode {
    get;
  }
  /// <summary>
  /// Tells whether the iterator's position lies just before ReferenceNode rather than just after
  /// it, as in the DOM NodeIterator model.
  /// </summary>
  [Binding("pointerBeforeReferenceNode")]
  bool PointerBeforeReferenceNode {
    get;
  }
  [Binding("nextNode")]
  IDocumentNode4 NextNode();
  [Binding("previousNode")]
  IDocumentNode4 PreviousNode();
  [Binding("detach")]
  void Detach();
}

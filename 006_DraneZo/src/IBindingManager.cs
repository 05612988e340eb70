/// <summary>
/// Receives notices for node insertion, removal, document change, activation and focus; Register
/// takes an editor and returns an IDisposable.
/// </summary>
internal interface IBindingManager
{
  void NotifyInserted(Node4 parent, Node4 child);

  void NotifyRemoved(Node4 node);

  void NotifyDocumentChanged(Node4 node, Node4 previous, DomDocument document, bool deep);

  void NotifyActivated(Node4 node, DomDocument document);

  void NotifyFocused(Node4 node);

  System.IDisposable Register(INodeTreeEditor editor);
}

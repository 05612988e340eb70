/// <summary>
/// TreeWalker exposed to script: a settable current node plus parent, first and last child, sibling
/// and document-order moves, each returning a Config node. It inherits disposal and the root,
/// whatToShow and filter properties from node traversal.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("TreeWalker")]
[ComVisible(CompatibilityLevel.Full)]
internal interface ITreeWalker : INodeTraversal, System.IDisposable
{
  [DomName("currentNode")]
  Config CurrentNode { get; set; }

  [DomName("parentNode")]
  Config GetParentNode();

  [DomName("firstChild")]
  Config GetFirstChild();

  [DomName("lastChild")]
  Config GetLastChild();

  [DomName("previousSibling")]
  Config GetPreviousSibling();

  [DomName("nextSibling")]
  Config GetNextSibling();

  [DomName("previousNode")]
  Config GetPreviousNode();

  [DomName("nextNode")]
  Config GetNextNode();
}

/*
 * Exposed as the DOM TreeWalker: a settable currentNode plus movement methods, each named for the
 * DOM member it backs.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("TreeWalker")]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]
internal interface ITreeWalker : IDomTreeWalker, IDisposable
{
  [DomName("currentNode")]
  ChildNode CurrentNode { get; set; }

  [DomName("parentNode")]
  ChildNode GetParentNode();

  [DomName("firstChild")]
  ChildNode GetFirstChild();

  [DomName("lastChild")]
  ChildNode GetLastChild();

  [DomName("previousSibling")]
  ChildNode GetPreviousSibling();

  [DomName("nextSibling")]
  ChildNode GetNextSibling();

  /// <summary>
  /// In the DOM TreeWalker, previousNode and nextNode step in document order rather than only among
  /// siblings.
  /// </summary>
  [DomName("previousNode")]
  ChildNode GetPreviousNode();

  [DomName("nextNode")]
  ChildNode GetNextNode();
}

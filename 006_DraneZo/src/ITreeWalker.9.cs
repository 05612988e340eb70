/*
 * DOM TreeWalker binding in which currentNode is read-write. Each navigation member is a method,
 * not a property, is exposed under its DOM name and returns a DomNode. The walker is also
 * disposable.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomBinding]
[CssName("TreeWalker")]
[Binding(DomVersion.Level3)]
internal interface ITreeWalker : IDomObject, IDisposable
{
  [CssName("currentNode")]
  DomNode CurrentNode { get; set; }

  [CssName("parentNode")]
  DomNode ParentNode();

  [CssName("firstChild")]
  DomNode FirstChild();

  [CssName("lastChild")]
  DomNode LastChild();

  [CssName("previousSibling")]
  DomNode PreviousSibling();

  [CssName("nextSibling")]
  DomNode NextSibling();

  [CssName("previousNode")]
  DomNode PreviousNode();

  [CssName("nextNode")]
  DomNode NextNode();
}

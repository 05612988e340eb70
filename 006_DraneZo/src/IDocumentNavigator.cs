/// <summary>
/// COM-visible DOM traversal entry points that create node iterators and tree walkers starting from
/// a root element. Each factory has three overloads, and all three map to the same script-visible
/// name. Each overload adds, in turn, a whatToShow mask and then a node filter, so callers can
/// leave out trailing arguments.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Restricted]
[ComVersionAttribute(ComVersion.i4)]
internal interface IDocumentNavigator
{
  [DomProperty("createNodeIterator")]
  INodeIterator CreateNodeIterator(ElementRef2 root);
  [DomProperty("createNodeIterator")]
  INodeIterator CreateNodeIterator(ElementRef2 root, long whatToShow);
  [DomProperty("createNodeIterator")]
  INodeIterator CreateNodeIterator(ElementRef2 root, long whatToShow, INodeFilter filter);
  [DomProperty("createTreeWalker")]
  ITreeWalker CreateTreeWalker(ElementRef2 root);
  [DomProperty("createTreeWalker")]
  ITreeWalker CreateTreeWalker(ElementRef2 root, long whatToShow);
  [DomProperty("createTreeWalker")]
  ITreeWalker CreateTreeWalker(ElementRef2 root, long whatToShow, INodeFilter filter);
}

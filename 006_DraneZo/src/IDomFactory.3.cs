/// <summary>
/// COM-visible factory with JsAccess Full that creates node iterators and tree walkers from a root
/// DomNode. Each kind has three overloads: the first takes only the root, the second adds a long
/// whatToShow value, and the third adds an INodeFilter. All three overloads of each kind carry the
/// same CssName, createNodeIterator or createTreeWalker.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomAttribute]
[JsAccess(JsExposureKind.Full)]
internal interface IDomFactory
{
	[CssName("createNodeIterator")]
	INodeIterator2 CreateNodeIterator(DomNode root);

	[CssName("createNodeIterator")]
	INodeIterator2 CreateNodeIterator(DomNode root, long whatToShow);

	[CssName("createNodeIterator")]
	INodeIterator2 CreateNodeIterator(DomNode root, long whatToShow, INodeFilter filter);

	[CssName("createTreeWalker")]
	ITreeWalker CreateTreeWalker(DomNode root);

	[CssName("createTreeWalker")]
	ITreeWalker CreateTreeWalker(DomNode root, long whatToShow);

	[CssName("createTreeWalker")]
	ITreeWalker CreateTreeWalker(DomNode root, long whatToShow, INodeFilter filter);
}

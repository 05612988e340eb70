/// <summary>
/// Script-exposed TreeWalker with a settable current node and methods that move to the parent, the
/// first or last child, a sibling, or the previous or next node, each returning a DomNode.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[JsName("TreeWalker")]
[InterfaceVersion(VersionKind.Version3)]
internal interface ITreeWalker : ITreeWalker2, System.IDisposable {
	[JsName("currentNode")]
	DomNode CurrentNode {
		get;
		set;
	}
	[JsName("parentNode")]
	DomNode ParentNode();
	[JsName("firstChild")]
	DomNode FirstChild();
	[JsName("lastChild")]
	DomNode LastChild();
	[JsName("previousSibling")]
	DomNode PreviousSibling();
	[JsName("nextSibling")]
	DomNode NextSibling();
	[JsName("previousNode")]
	DomNode PreviousNode();
	[JsName("nextNode")]
	DomNode NextNode();
}

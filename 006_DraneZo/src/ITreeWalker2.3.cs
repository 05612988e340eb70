/// <summary>
/// Script-visible TreeWalker over FontOptions nodes. It has a settable CurrentNode, and the parent,
/// child, sibling and previous or next node methods each return a FontOptions. It extends
/// ITreeWalker and is disposable.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[JsName("TreeWalker")]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface ITreeWalker2 : ITreeWalker, System.IDisposable
{

    [JsName("currentNode")]
    FontOptions CurrentNode
    {
        get;
        set;
    }

    [JsName("parentNode")]
    FontOptions ParentNode();

    [JsName("firstChild")]
    FontOptions FirstChild();

    [JsName("lastChild")]
    FontOptions LastChild();

    [JsName("previousSibling")]
    FontOptions PreviousSibling();

    [JsName("nextSibling")]
    FontOptions NextSibling();

    [JsName("previousNode")]
    FontOptions PreviousNode();

    [JsName("nextNode")]
    FontOptions NextNode();
}

using System.Runtime.InteropServices;

using System.Runtime.CompilerServices;

using DraneZo;

/// <summary>
/// Script API bound as TreeWalker. currentNode can be read and set. Each navigation method returns
/// a NodeRef for the node reached. Root, whatToShow and filter come from INodeIteratorSource.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), ComVisible, BindingName("TreeWalker"), ElementType(ElementKind.Dom)]
internal interface ITreeWalker : System.IDisposable, INodeIteratorSource {
    [BindingName("currentNode")] NodeRef CurrentNode {
        get;
        set;
    }

    [BindingName("parentNode")] NodeRef ParentNode();

    [BindingName("firstChild")] NodeRef FirstChild();

    [BindingName("lastChild")] NodeRef LastChild();

    [BindingName("previousSibling")] NodeRef PreviousSibling();

    [BindingName("nextSibling")] NodeRef NextSibling();

    [BindingName("previousNode")] NodeRef PreviousNode();

    [BindingName("nextNode")] NodeRef NextNode();
}

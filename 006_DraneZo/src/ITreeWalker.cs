/*
 * Script-visible TreeWalker with a settable current node. It moves to the parent, the first or
 * last child, the previous or next sibling, or the previous or next node, and returns a Node4.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("TreeWalker")]
[Scope(ElementKind.Dom)]
internal interface ITreeWalker : INodeIterator, IDisposable
{
    [Tag("currentNode")]
    Node4 CurrentNode2 { get; set; }

    [Tag("parentNode")]
    Node4 ParentNode();

    [Tag("firstChild")]
    Node4 FirstChild();

    [Tag("lastChild")]
    Node4 LastChild();

    [Tag("previousSibling")]
    Node4 PreviousSibling();

    [Tag("nextSibling")]
    Node4 NextSibling();

    [Tag("previousNode")]
    Node4 PreviousNode();

    [Tag("nextNode")]
    Node4 NextNode();
}

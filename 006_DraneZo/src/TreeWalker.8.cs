/*
 * COM-visible, scriptable, disposable tree walker whose members carry SvgElement names in DOM
 * casing. It exposes a settable current node and moves to the parent, first or last child,
 * previous or next sibling, and previous or next node, with each move returning a ChildNode.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[SvgElement("TreeWalker")]
[ElementKind(ApiLevel.Full)]
internal interface TreeWalker : ITreeWalker, IDisposable
{
    [SvgElement("currentNode")]
    ChildNode CurrentNode { get; set; }

    [SvgElement("parentNode")]
    ChildNode ParentNode();

    [SvgElement("firstChild")]
    ChildNode FirstChild();

    [SvgElement("lastChild")]
    ChildNode LastChild();

    [SvgElement("previousSibling")]
    ChildNode PreviousSibling();

    [SvgElement("nextSibling")]
    ChildNode NextSibling();

    [SvgElement("previousNode")]
    ChildNode PreviousNode();

    [SvgElement("nextNode")]
    ChildNode NextNode();
}

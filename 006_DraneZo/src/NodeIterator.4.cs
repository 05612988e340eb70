/*
 * COM-visible, scriptable, disposable node iterator whose members carry SvgElement names such as
 * referenceNode and nextNode. It exposes a reference node and a flag for whether the pointer sits
 * before it, steps forward and backward, and can Detach.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[SvgElement("NodeIterator")]
[ElementKind(ApiLevel.Full)]
internal interface NodeIterator : ITreeWalker, IDisposable
{
    [SvgElement("referenceNode")]
    ChildNode ReferenceNode { get; }

    [SvgElement("pointerBeforeReferenceNode")]
    bool PointerBeforeReferenceNode { get; }

    [SvgElement("nextNode")]
    ChildNode NextNode();

    [SvgElement("previousNode")]
    ChildNode PreviousNode();

    [SvgElement("detach")]
    void Detach();
}

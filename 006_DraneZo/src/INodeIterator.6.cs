/*
 * Script-exposed node iterator built on the tree walker base. It reports a reference node and
 * whether the pointer sits before that node, steps with nextNode and previousNode, and can be
 * detached; it is also disposable.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[BindingName("NodeIterator")]
[Attribute2(IAttributeValue2.Window | IAttributeValue2.Worker)]
internal interface INodeIterator : ITreeWalkerBase, IDisposable
{
    [BindingName("referenceNode")]
    INodeOptions ReferenceNode { get; }

    [BindingName("pointerBeforeReferenceNode")]
    bool PointerBeforeReferenceNode { get; }

    [BindingName("nextNode")]
    INodeOptions NextNode();

    [BindingName("previousNode")]
    INodeOptions PreviousNode();

    [BindingName("detach")]
    void Detach();
}

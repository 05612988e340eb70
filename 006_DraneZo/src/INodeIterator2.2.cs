/*
 * Script-visible NodeIterator that also extends INodeIterator and IDisposable. It exposes its
 * reference node and whether the pointer sits before that node. It steps forward or backward,
 * returning Node2 values, and can be detached.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ScriptName("NodeIterator")]
[Flags2(DispatchKind.Dual)]
internal interface INodeIterator2 : INodeIterator, IDisposable
{
    [ScriptName("referenceNode")]
    Node2 ReferenceNode
    {
        get;
    }
    [ScriptName("pointerBeforeReferenceNode")]
    bool PointerBeforeReferenceNode
    {
        get;
    }

    [ScriptName("nextNode")]
    Node2 NextNode();

    [ScriptName("previousNode")]
    Node2 PreviousNode();

    [ScriptName("detach")]
    void Detach();
}

/*
 * DOM NodeIterator surface exposed under its standard member names: a reference node, whether the
 * pointer sits before it, forward and backward stepping, and detach. It also adds disposal through
 * IDisposable.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomName("NodeIterator")]
[Exposure(ExposureLevel.All)]
internal interface INodeIterator2 : INodeIterator, System.IDisposable {
    [DomName("referenceNode")]
    OpcodeEntry ReferenceNode {
        get;
    }
    [DomName("pointerBeforeReferenceNode")]
    bool PointerBeforeReferenceNode {
        get;
    }
    [DomName("nextNode")]
    OpcodeEntry NextNode();
    [DomName("previousNode")]
    OpcodeEntry PreviousNode();
    [DomName("detach")]
    void Detach();
}

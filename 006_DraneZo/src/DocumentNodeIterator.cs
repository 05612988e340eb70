using System;

/// <summary>
/// Declares a COM-visible node iterator exposed to scripts as NodeIterator. It exposes a reference
/// node and a flag for whether the pointer sits before that node. It can step forward and backward
/// and can be detached, and it also extends ITreeWalker and IDisposable.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::DomAttribute]
[global::ApiNameAttribute("NodeIterator")]
[global::ComponentVersion(global::AttributeTarget.dw4)]
internal interface DocumentNodeIterator : global::ITreeWalker, IDisposable
{
    [global::ApiNameAttribute("referenceNode")]
    global::DocumentNode ReferenceNode { get; }
    [global::ApiNameAttribute("pointerBeforeReferenceNode")]
    bool PointerBeforeReferenceNode { get; }
    [global::ApiNameAttribute("nextNode")]
    global::DocumentNode NextNode();
    [global::ApiNameAttribute("previousNode")]
    global::DocumentNode PreviousNode();
    [global::ApiNameAttribute("detach")]
    void Detach();
}

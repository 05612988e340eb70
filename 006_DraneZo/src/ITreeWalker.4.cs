/*
 * Scriptable TreeWalker exposed to scripts under DOM names. It holds a current node and moves to
 * the parent, the first and last child, the previous and next sibling, and the previous and next
 * node, each returning a Node2.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ScriptName("TreeWalker")]
[Flags2(DispatchKind.Public)]
internal interface ITreeWalker : INodeIterator, IDisposable
{
    /// <summary>
    /// Read-write, unlike the navigation methods below it.
    /// </summary>
    [ScriptName("currentNode")]
    Node2 CurrentNode { get; set; }

    [ScriptName("parentNode")]
    Node2 GetParentNode();

    [ScriptName("firstChild")]
    Node2 GetFirstChild();

    [ScriptName("lastChild")]
    Node2 GetLastChild();

    [ScriptName("previousSibling")]
    Node2 GetPreviousSibling();

    [ScriptName("nextSibling")]
    Node2 GetNextSibling();

    [ScriptName("previousNode")]
    Node2 GetPreviousNode();

    [ScriptName("nextNode")]
    Node2 GetNextNode();
}

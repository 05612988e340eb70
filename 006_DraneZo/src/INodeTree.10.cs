/*
 * Navigates a node tree through root, owner, children, parent, previous and next nodes, text
 * content and node kind. CloneNode copies deeply or shallowly, and AppendAll appends a list of
 * channels.
 */
using System.Collections.Generic;

internal interface INodeTree
{
    IContainer2 GetRoot();
    IPathBuilder4 GetOwner();
    IGraphicsPathBuilder GetChildren();
    IPathBuilder5 GetParent();
    IPrevNode GetPrevious();
    INextNode GetNext();
    ITextContent GetTextContent();
    INodeKind GetNodeKind();
    IContainer2 CloneNode(bool deep);
    IContainer2 AppendAll(List<IRequestChannel> channels);
}

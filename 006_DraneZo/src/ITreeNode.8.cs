using System.Collections.Generic;

/// <summary>
/// Tree node giving its element, parent, container, owner, kind and child list.
/// </summary>
internal interface ITreeNode
{
    IElement GetElement();
    ITreeNode GetParent();
    IContainer GetContainer();
    INodeKind GetKind();
    List<ITreeNode> GetChildren();
    IContainer GetOwner();
}

/*
 * Tree node with an owner document map and a list of child nodes.
 */
using System.Collections.Generic;

internal interface IParentNode2 : ITreeNode
{
    INamedValueMap GetOwnerDocument();
    List<ITreeNode> GetChildNodes();
}

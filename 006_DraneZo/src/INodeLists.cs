/*
 * Reads and replaces two separate lists, child nodes and sibling nodes, each through a getter and
 * setter pair.
 */
using System.Collections.Generic;

internal interface INodeLists
{
    List<ChildNode> GetChildren();
    void SetChildren(List<ChildNode> children);
    List<SiblingNode> GetSiblings();
    void SetSiblings(List<SiblingNode> siblings);
}

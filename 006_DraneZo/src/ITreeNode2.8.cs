/*
 * Tree node that is also activatable, a DOM element and an object node, with children, attributes,
 * parent and sibling links, and adding or replacing of children.
 */
using System.Collections.Generic;

interface ITreeNode2 : IActivatable, IDomElement, IObjectNode
{
    ITreeNode2[] GetChildren7();

    IItemList3 GetNodeInfo();

    IdTreeEntry[] GetAttributes4();

    bool HasChildren();

    bool IsLeaf();

    bool IsRoot();

    ITreeNode2 GetParentNode();

    ITreeNode2 GetNextSibling();

    void ReplaceChild(IDomElement oldChild, IDomElement newChild);

    /// <summary>
    /// Returns a List of the IdTreeEntry matches for the given key.
    /// </summary>
    List<IdTreeEntry> FindByKey(IDomElement key);

    void AddChild(IDomElement child);
}

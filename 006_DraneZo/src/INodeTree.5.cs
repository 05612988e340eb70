/// <summary>
/// Manipulates a tree of ITreeNode2 values through the tree object, with nodes passed in as
/// arguments rather than asked directly. Nodes are created from an IPlacement, from a type code
/// with data or a name, or as elements with a name, value and specificity, and each node carries an
/// integer kind, a string value and an IPlacement name. Navigation covers root, parent, first and
/// indexed child, next sibling, depth and indices; editing covers append, add, insert, remove,
/// move, rename, and a splice taking two nodes and two indices.
/// </summary>
internal interface INodeTree
{
    ITreeNode2 CreateNode(IPlacement number);
    ITreeNode2 Clone(ITreeNode2 u_list);
    ITreeNode2 GetParent(ITreeNode2 uprev_sibling);
    ITreeNode2 GetRoot();
    ITreeNode2 CreateElement(IDocumentNode2 type, IPlacement name, IPlacement value, yev specificity);
    bool IsEmpty(ITreeNode2 _node);
    void AppendChild(ITreeNode2 _node, ITreeNode2 uchild);
    ITreeNode2 AddChild(ITreeNode2 u_this, ITreeNode2 uchild);
    ITreeNode2 GetFirstChild(ITreeNode2 _node);
    int GetDepth(ITreeNode2 _node);
    ITreeNode2 Find(IPlacement ntype, ITreeNode2 u_next);
    ITreeNode2 CreateNode(int type, IPlacement data);
    ITreeNode2 CreateNode(int type, IPlacement data, string t_name);
    ITreeNode2 CreateNode(int type, string t_name);
    int GetKind(ITreeNode2 _node);
    void SetKind(ITreeNode2 _node, int dynamic);
    string GetValue(ITreeNode2 _node);
    void SetValue(ITreeNode2 _node, string real_T_name);
    IPlacement GetName(ITreeNode2 _node);
    void Rename(ITreeNode2 _node, IPlacement prefix, IPlacement suffix);
    int GetIndex(ITreeNode2 _node);
    int GetChildCount(ITreeNode2 _node);
    ITreeNode2 GetChild(ITreeNode2 _node, int index);
    void InsertChild(ITreeNode2 _node, int index, ITreeNode2 newly_child);
    ITreeNode2 RemoveChild(ITreeNode2 _node, int index);
    int GetSiblingIndex(ITreeNode2 _node);
    ITreeNode2 GetNextSibling(ITreeNode2 _node);
    void InsertBefore(ITreeNode2 _node, ITreeNode2 u_sib);
    int GetPrevSibling(ITreeNode2 _node);
    void MoveTo(ITreeNode2 _node, int new_position);
    void SpliceChildren(ITreeNode2 _node1, int index1, int index2, ITreeNode2 _node2);
}

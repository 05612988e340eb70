/// <summary>
/// Declares editing over TreeNode values. Nodes are reached from records (GetNode, FindChild,
/// GetNodeAt), from one another (parent, first child, next, child at index), and through the root.
/// The tree is changed by insert, append, remove, replace and MoveRange. Each node carries a depth,
/// a tag, start and end positions, record keys and a previous value, each with its own accessors.
/// Replace works on an INodeTree span given by start and end records, under a ReplaceMode.
/// </summary>
internal interface ITreeEditor
{
    TreeNode GetNode(IRecordAccessor record);
    TreeNode GetParent(TreeNode node);
    TreeNode GetFirstChild(TreeNode node);
    TreeNode GetRoot();
    TreeNode Replace(INodeTree tree, IRecordAccessor start, IRecordAccessor end, ReplaceMode mode);
    bool HasChildren(TreeNode node);
    void InsertBefore(TreeNode node, TreeNode reference);
    TreeNode AppendChild(TreeNode parent, TreeNode child);
    TreeNode RemoveNode(TreeNode node);
    int GetIndex(TreeNode node);
    TreeNode FindChild(IRecordAccessor record, TreeNode parent);
    TreeNode GetNodeAt(int index, IRecordAccessor record);
    TreeNode GetNodeAt(int index, IRecordAccessor record, string tag);
    TreeNode GetNodeAt(int index, string tag);
    int GetDepth(TreeNode node);
    void SetDepth(TreeNode node, int depth);
    string GetTag(TreeNode node);
    void SetTag(TreeNode node, string tag);
    IRecordAccessor GetKey(TreeNode node);
    void SetKeys(TreeNode node, IRecordAccessor start, IRecordAccessor end);
    int GetStart(TreeNode node);
    int GetEnd(TreeNode node);
    TreeNode GetChildAt(TreeNode node, int index);
    void SetChildAt(TreeNode node, int index, TreeNode child);
    TreeNode RemoveChildAt(TreeNode node, int index);
    int GetChildCount(TreeNode node);
    TreeNode GetNext(TreeNode node);
    void Link(TreeNode node, TreeNode next);
    int GetPrevious(TreeNode node);
    void SetPrevious(TreeNode node, int previous);
    void MoveRange(TreeNode source, int start, int count, TreeNode target);
}

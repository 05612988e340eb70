/// <summary>
/// Tree-editing contract in which every operation takes or returns ITreeNode values. Nodes are
/// created from IMetricSet metrics, from a kind code with an optional name or text, empty, or
/// spanning a start and end IMetricSet within an IGlyphLayout. Each node carries an int kind, a
/// name, a metric range and an index that can each be read and set, plus a readable depth and start
/// and end offsets. Children are reached by position, parent, sibling or search, and can be
/// inserted, appended, replaced, removed, cloned or spliced.
/// </summary>
interface IPdfNodeList
{
    ITreeNode CreateNode(IMetricSet metrics);

    ITreeNode GetParent(ITreeNode node);

    ITreeNode GetFirstChild(ITreeNode node);

    ITreeNode CreateEmptyNode();

    ITreeNode CreateNodeWithRange(IGlyphLayout layout, IMetricSet start, IMetricSet end, wt data);

    bool HasChildren(ITreeNode node);

    void InsertBefore(ITreeNode node, ITreeNode reference);

    ITreeNode ReplaceNode(ITreeNode node, ITreeNode replacement);

    ITreeNode Clone(ITreeNode node);

    int GetDepth(ITreeNode node);

    ITreeNode FindChild(IMetricSet metrics, ITreeNode node);

    ITreeNode CreateNodeByKind(int kind, IMetricSet metrics);

    ITreeNode CreateNodeNamed(int kind, IMetricSet metrics, string name);

    ITreeNode CreateTextNode(int kind, string text);

    int GetKind(ITreeNode node);

    void SetKind(ITreeNode node, int kind);

    string GetName(ITreeNode node);

    void SetName(ITreeNode node, string name);

    IMetricSet GetRange(ITreeNode node);

    void SetRange(ITreeNode node, IMetricSet start, IMetricSet end);

    int GetStartOffset(ITreeNode node);

    int GetEndOffset(ITreeNode node);

    ITreeNode GetChildAt(ITreeNode node, int index);

    void InsertChildAt(ITreeNode node, int index, ITreeNode child);

    ITreeNode RemoveChildAt(ITreeNode node, int index);

    int GetChildCount(ITreeNode node);

    ITreeNode GetNextSibling(ITreeNode node);

    void AppendChild(ITreeNode node, ITreeNode child);

    int GetIndex(ITreeNode node);

    void SetIndex(ITreeNode node, int index);

    void SpliceChildren(ITreeNode node, int start, int count, ITreeNode source);
}

/// <summary>
/// A mutable tree node with an id, a parent, a state, a kind, text, a start position, a line and a
/// column. Its ordered children can be appended or inserted at an index, and it also offers indexed
/// values, a CloneTree copy and two string forms.
/// </summary>
internal interface ITreeNode
{
    int GetId();

    ITreeNode GetParent();

    void SetParent(ITreeNode parent);

    int GetState();

    void SetState(int state);

    void Clear();

    bool IsEmpty();

    int GetKind();

    string GetText();

    int GetStart();

    int GetChildCount();

    ITreeNode GetChild(int index);

    void AddChild(ITreeNode child);

    void InsertChild(int index, ITreeNode child);

    object GetValue(int index);

    /// <summary>
    /// SetValue stores a kind together with the value, while GetValue returns only the value.
    /// </summary>
    void SetValue(int index, int kind, object value);

    int GetLine();

    void SetLine(int line);

    int GetColumn();

    void SetColumn(int column);

    ITreeNode CloneTree();

    string ToTreeString();

    string ToString();
}

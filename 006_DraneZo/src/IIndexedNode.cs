/// <summary>
/// Tree node contract: a next link, a depth, indexed child access for get, add, insert and remove,
/// size and capacity, position and length, cell values by row and column, and text forms. It also
/// provides line, height, leaf test, detach and duplication.
/// </summary>
internal interface IIndexedNode
{
    int GetLine();

    IIndexedNode GetNext();

    void SetNext(IIndexedNode next);

    int GetDepth();

    void SetDepth(int depth);

    void Detach();

    bool IsLeaf();

    int GetHeight();

    string GetName();

    int GetSize();

    int GetCapacity();

    IIndexedNode GetChild(int index);

    void AddChild(IIndexedNode child);

    void InsertChild(int index, IIndexedNode child);

    IIndexedNode RemoveChild(int index);

    void SetValueAt(int row, int column, object value);

    int GetPosition();

    void SetPosition(int position);

    int GetLength();

    void SetLength(int length);

    IIndexedNode Duplicate();

    string GetText();

    /// <summary>
    /// Redeclares ToString; any public ToString in the implementing class, including object's own,
    /// satisfies it.
    /// </summary>
    string ToString();
}

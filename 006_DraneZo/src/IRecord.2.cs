/// <summary>
/// A tree record with an id, a parent, and children that can be added, inserted, fetched and
/// removed by index. Values are read by index or set by row and column. The record also carries
/// depth, level, min and max values, priority, caption and path, and it can be cloned, detached or
/// asked whether it is the root.
/// </summary>
internal interface IRecord
{
    int GetId();
    IRecord Clone();
    void SetParent(IRecord parent);
    int GetDepth();
    void SetDepth(int depth);
    void Detach();
    bool IsRoot();
    int GetMinValue();
    string GetCaption();
    int GetMaxValue();
    int GetPriority();
    IRecord GetChildAt(int index);
    void AddChild(IRecord child);
    void InsertChildAt(int index, IRecord child);
    object GetValueAt(int index);
    void SetValueAt(int row, int column, object value);
    int GetChildCount();
    void RemoveChildAt(int index);
    int GetLevel();
    void SetLevel(int level);
    IRecord GetParent();
    string GetPath();
    string ToString();
}

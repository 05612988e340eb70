/// <summary>
/// Defines a tree node. It keeps a parent link, index and depth, and offers child access by index
/// with add, insert and remove. It also has detaching, a leaf check, a key, integer value, minimum
/// and maximum, start and end positions set one at a time or with a value through SetRange, cloning
/// and a path string.
/// </summary>
internal interface ITreeElement
{
    int GetDepth();
    ITreeElement GetParent();
    void SetParent(ITreeElement parent);
    int GetIndex();
    void SetIndex(int index);
    void Detach();
    bool IsLeaf();
    int GetValue();
    string GetKey();
    int GetMinimum();
    int GetMaximum();
    ITreeElement GetChild(int index);
    void AddChild(ITreeElement child);
    void InsertChild(int index, ITreeElement child);
    ITreeElement RemoveChild(int index);
    void SetRange(int start, int end, object value);
    int GetStart();
    void SetStart(int start);
    int GetEnd();
    void SetEnd(int end);
    ITreeElement Clone();
    string GetPath();
    string ToString();
}

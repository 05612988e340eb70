/// <summary>
/// Holds a fixed level and label with mutable data and a parent link, forming a chain walked upward
/// through Parent.
/// </summary>
internal sealed class LinkedNode5
{
    public readonly int Level;
    public readonly string Label;
    public object Data;
    public LinkedNode5 Parent;

    public LinkedNode5(int level, string label, object data, LinkedNode5 parent)
    {
        Level = level;
        Label = label;
        Data = data;
        Parent = parent;
    }
}

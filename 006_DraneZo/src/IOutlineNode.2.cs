/// <summary>
/// Outline node within an element context: the expanded, visible and next states can be set, while
/// style, level, index, selection and a long offset are read-only.
/// </summary>
internal interface IOutlineNode : INode3, IElementContext
{
    INode3 GetNode();
    bool IsExpanded2();
    void SetExpanded(bool expanded);
    FieldItem GetStyle2();
    int GetLevel();
    int GetIndex();
    INode3 GetNext();
    void SetNext(INode3 next);
    bool IsVisible2();
    void SetVisible(bool visible);
    bool IsSelected();
    long GetOffset();
}

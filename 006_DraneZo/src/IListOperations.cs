/// <summary>
/// List helpers over IGraphicsState2 items: copy a list, optionally limited by a count, test
/// whether either copy form is allowed, and take a range by start and count. It also labels a
/// NodeBase6 and applies style to one with an OffsetCursor.
/// </summary>
internal interface IListOperations : ILayoutNode2, Argument2 {
    System.Collections.Generic.List<IGraphicsState2> CopyItems(System.Collections.Generic.List<IGraphicsState2> items);
    System.Collections.Generic.List<IGraphicsState2> CopyItems(System.Collections.Generic.List<IGraphicsState2> items, int count);
    string GetLabel(NodeBase6 node);
    void ApplyStyle(NodeBase6 node, OffsetCursor cursor);
    bool CanCopy(System.Collections.Generic.List<IGraphicsState2> items);
    bool CanCopy(System.Collections.Generic.List<IGraphicsState2> items, int count);
    System.Collections.Generic.List<IGraphicsState2> GetRange(System.Collections.Generic.List<IGraphicsState2> items, int start, int count);
}

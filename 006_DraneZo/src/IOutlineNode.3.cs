/*
 * Tree node for document outlines exposing children, parent, level, index, depth and count, open,
 * expanded, visible and selected state, and a title with bold and italic style, plus destination
 * and action.
 */
using System.Collections.Generic;

internal interface IOutlineNode : IOutlineItem {
    /// <summary>
    /// AddChild and Remove edit children one at a time; SetChildren replaces the whole list.
    /// </summary>
    void AddChild(IOutlineNode child);
    IOutlineNode GetParent();
    void Expand();
    OutlineDestination GetDestination();
    bool IsOpen();
    void SetOpen(bool open);
    /// <summary>
    /// GetAction and GetTitle each take an argument of the type they return, supplied by the
    /// caller.
    /// </summary>
    OutlineAction GetAction(OutlineAction defaultAction);
    void SetAction(OutlineAction action);
    int GetLevel();
    int GetIndex();
    bool IsRoot();
    bool IsLeaf();
    /// <summary>
    /// Builds the node from a TextValue source within an OutlineContext.
    /// </summary>
    void Build(IValueSource<TextValue> source, OutlineContext context);
    bool HasLevel(int level);
    System.Collections.Generic.List<IOutlineNode> GetChildren();
    bool HasChildren();
    void Remove(IOutlineNode child);
    void SetChildren(System.Collections.Generic.List<IOutlineNode> children);
    /// <summary>
    /// Find searches from a context by level, FindIn works on a given node list, and FindWithStack
    /// adds a path stack, a title and a parent; all return INodeFlags lists.
    /// </summary>
    System.Collections.Generic.List<INodeFlags> Find(OutlineContext context, int level);
    System.Collections.Generic.List<INodeFlags> FindIn(System.Collections.Generic.List<INodeFlags> nodes, int level);
    int GetDepth();
    int GetCount();
    bool IsVisible();
    bool IsSelected();
    bool IsExpanded();
    TitleStyle GetTitleStyle();
    TextValue GetTitle(TextValue defaultTitle);
    void Collapse();
    bool IsDirty();
    bool IsBold();
    bool IsItalic();
    System.Collections.Generic.List<INodeFlags> FindWithStack(OutlineContext context, int level, System.Collections.Generic.Stack<IOutlineNode> path, TextValue title, IOutlineNode parent);
}

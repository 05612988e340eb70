/*
 * Tree node contract over INode. It covers the parent link, the children list, depth and index,
 * visibility, matrix transforms, dirty tracking, block, inline and floating kind, style
 * resolution, and resource collection by level.
 */
using System.Collections.Generic;

internal interface INodeTree3 : INode
{
    void SetParent(INodeTree3 parent);
    INodeTree3 GetParent();
    void Reset();
    NodeBounds GetBounds();
    bool GetIsVisible();
    void SetIsVisible(bool value);
    NodeMatrix Transform(NodeMatrix matrix);
    void ApplyMatrix(NodeMatrix matrix);
    int GetDepth();
    int GetIndex();
    bool IsLeaf();
    bool IsRoot();
    void Collect(IOptionalValue<NodeStyle> style, LayoutContext context);
    bool HasFlag(int flag);
    List<INodeTree3> GetChildren();
    bool HasChildren();
    void AddChild(INodeTree3 child);
    void SetChildren(List<INodeTree3> children);
    List<IResourceHolder2> GetResources(LayoutContext context, int level);
    List<IResourceHolder2> FilterResources(List<IResourceHolder2> resources, int level);
    int GetStartIndex();
    int GetEndIndex();
    bool IsBlock();
    bool IsInline();
    bool IsFloating();
    ElementModel GetModel();
    NodeStyle ResolveStyle(NodeStyle style);
    void Invalidate();
    bool IsDirty();
    bool IsEmpty();
    bool IsHidden();
    /// <summary>
    /// This GetResources form also takes the ancestor path stack, a style and an owner node.
    /// </summary>
    List<IResourceHolder2> GetResources(LayoutContext context, int level, Stack<INodeTree3> path, NodeStyle style, INodeTree3 owner);
}

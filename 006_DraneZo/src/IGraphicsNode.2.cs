/*
 * Tree node for graphics with a parent, a child list that can be added to, removed from or
 * replaced, index, depth, bounds, hidden and clip state, and Draw into a render target. ApplyState
 * returns a RenderState that RestoreState accepts.
 */
using System.Collections.Generic;

internal interface IGraphicsNode : ITreeNode
{
    void AddChild(IGraphicsNode child);
    IGraphicsNode GetParentNode();
    void Reset();
    NodeBounds GetBounds();
    bool IsHidden();
    void SetHidden(bool hidden);
    RenderState ApplyState(RenderState state);
    void RestoreState(RenderState state);
    int GetIndex();
    int GetDepth();
    bool IsContainer();
    bool IsLeaf();
    void Draw(IValueSlot<GraphicsContext> slot, RenderTarget target);
    bool HasFlag(int flag);
    List<IGraphicsNode> GetChildren();
    bool HasChildren();
    void RemoveChild(IGraphicsNode child);
    void SetChildren(List<IGraphicsNode> children);
    List<IAnnotationSource> CollectAnnotations(RenderTarget target, int pageIndex);
    List<IAnnotationSource> FilterAnnotations(List<IAnnotationSource> annotations, int pageIndex);
    int GetStartIndex();
    int GetEndIndex();
    bool IsClipped();
    bool IsTransformed();
    bool IsGroup();
    ClipRegion GetClip();
    GraphicsContext Prepare(GraphicsContext context);
    void Invalidate();
    bool IsText();
    bool IsImage();
    bool IsPath();
    /// <summary>
    /// Longer overload that also carries a node stack, a GraphicsContext and a root node alongside
    /// the target and page index.
    /// </summary>
    List<IAnnotationSource> CollectAnnotations(RenderTarget target, int pageIndex, Stack<IGraphicsNode> path, GraphicsContext context, IGraphicsNode root);
}

/*
 * Tree node contract for layout. Children can be added, replaced, merged, cloned and reset, and
 * each node reports its depth, position, index, level, and whether it is a root or a leaf. It also
 * exposes positioning and pagination flags (floating, absolute, clipped, breakable, splittable,
 * keep-together) and transforms for onp and laz values.
 */
using System.Collections;
using System.Collections.Generic;

internal interface ILayoutNode : okj
{
    void Merge(ILayoutNode other);
    ILayoutNode Clone();
    void Reset();
    yyb GetLayout();
    bool IsComplete();
    void SetComplete(bool complete);
    laz Transform(laz value);
    void Apply(laz value);
    int GetDepth();
    int GetPosition();
    bool IsRoot();
    bool IsLeaf();
    void Register(IResettable<onp> target, hyb context);
    bool Contains(int index);
    List<ILayoutNode> GetChildren();
    bool HasChildren();
    void AddChild(ILayoutNode child);
    void SetChildren(List<ILayoutNode> children);
    List<IResourceReader> Collect(hyb context, int level);
    List<IResourceReader> Filter(List<IResourceReader> readers, int level);
    int GetIndex();
    int GetLevel();
    bool IsFloating();
    bool IsAbsolute();
    bool IsClipped();
    ValueContext GetValueContext();
    onp Resolve(onp value);
    void Invalidate();
    bool IsBreakable();
    bool IsSplittable();
    bool IsKeepTogether();
    /// <summary>
    /// This Collect variant also threads a Stack of ILayoutNode path entries, an onp value and a
    /// parent node through the walk.
    /// </summary>
    List<IResourceReader> CollectWithContext(hyb context, int level, Stack<ILayoutNode> path, onp value, ILayoutNode parent);
}

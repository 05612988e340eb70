/*
 * Describes a tree node that covers a span of content. A node has a parent, a depth, a count and
 * start and end positions. Its children can be added, removed, replaced or sorted. It reports
 * open, closed, empty, dirty, selected, visible and read-only states. Collect, Filter and
 * CollectWithStack gather change records down to a given depth. Merge and Apply work with another
 * lvt value, and Expand works over a sequence with a context.
 */
using System.Collections.Generic;
internal interface IContentNode : Region
{
    void AddChild(IContentNode child);
    IContentNode GetParent();
    void Clear();
    pdr GetState();
    bool IsOpen();
    void SetOpen(bool open);
    lvt Merge(lvt other);
    void Apply(lvt other);
    int GetStart();
    int GetEnd();
    bool IsEmpty();
    bool IsClosed();
    void Expand(ISequence<rkr> sequence, fkk context);
    bool HasIndex(int index);
    List<IContentNode> GetChildren();
    bool HasChildren();
    void Remove(IContentNode child);
    void SetChildren(List<IContentNode> children);
    List<IChangeRecord> Collect(fkk context, int depth);
    List<IChangeRecord> Filter(List<IChangeRecord> records, int depth);
    int GetDepth();
    int GetCount();
    bool IsRoot();
    bool IsLeaf();
    bool IsVisible();
    ChannelBase GetCursor();
    rkr Find(rkr key);
    void Sort();
    bool IsDirty();
    bool IsSelected();
    bool IsReadOnly();
    List<IChangeRecord> CollectWithStack(fkk context, int depth, Stack<IContentNode> stack, rkr key, IContentNode origin);
}

/*
 * Tree node contract: parent and child links through Attach, Detach, GetParent, InsertChild and
 * SetChildren, item storage, and position queries such as depth, index and siblings. Layout runs
 * through Measure and Arrange, with flags for measured, arranged, dirty and needing layout.
 * Collect gathers IDataCache entries, and its longer overload adds a node stack, a cdu value and a
 * node.
 */
using System.Collections;
using System.Collections.Generic;

internal interface INodeTree3 : hix
{
    void Attach(INodeTree3 p0);
    INodeTree3 GetParent();
    void Detach();
    eok GetChildren();
    bool IsRoot();
    void SetRoot(bool p0);
    uoo AddItem(uoo p0);
    void RemoveItem(uoo p0);
    int GetDepth();
    int GetIndex();
    bool IsExpanded();
    bool IsSelected();
    void Layout(IQueue<cdu> p0, gfn p1);
    bool HasChild(int p0);
    List<INodeTree3> GetSiblings();
    bool HasNext();
    void InsertChild(INodeTree3 p0);
    void SetChildren(List<INodeTree3> p0);
    List<IDataCache> Collect(gfn p0, int p1);
    List<IDataCache> Filter(List<IDataCache> p0, int p1);
    int GetWidth();
    int GetHeight();
    bool IsVisible();
    bool IsLeaf();
    bool IsDirty();
    Options GetBounds();
    cdu Measure(cdu p0);
    void Arrange();
    bool IsMeasured();
    bool IsArranged();
    bool NeedsLayout();
    List<IDataCache> Collect(gfn p0, int p1, Stack<INodeTree3> p2, cdu p3, INodeTree3 p4);
}

/*
 * Visual node that filters, slices and checks the emptiness of IPageState lists, optionally from a
 * start offset. It also reads and writes attributes by FilterKey.
 */
using System.Collections.Generic;

interface INodeFilter : IVisualNode, INodeFilterBase
{
    List<IPageState> Filter(List<IPageState> items);
    new List<IPageState> Filter(List<IPageState> items, int start);
    string GetAttribute(FilterKey key);
    void SetAttribute(FilterKey key, FilterValue value);
    bool IsEmpty(List<IPageState> items);
    bool IsEmpty(List<IPageState> items, int start);
    List<IPageState> Slice(List<IPageState> items, int start, int count);
}

/*
 * Records laid-out text items together with a label and a size in three parallel lists, giving
 * each added item a 1-based index. Adding an item walks it and its descendants and maps every
 * owner layout it reaches to the indexes where that owner appears. GetFirstIndex and GetIndexCount
 * later query this map, and _maxDepth keeps the largest index registered. Constructing a tracker
 * attaches it to its context.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class LayoutTracker
{
    private int _maxDepth;
    private bool _dirty;
    private int _count;
    private LayoutContext _owner;
    private List<TextNode8> _usedItems = new List<TextNode8>();
    private List<DescriptorProvider> _labels = new List<DescriptorProvider>();
    private List<SizeF> _sizes = new List<SizeF>();
    private Dictionary<IPlacementLayout, List<int>> _indexMap = new Dictionary<IPlacementLayout, List<int>>();

    public LayoutTracker(LayoutContext owner)
    {
        _owner = owner;
        _owner.SetTracker(this);
    }

    public int GetMaxDepth()
    {
        return _maxDepth;
    }

    public void SetMaxDepth(int maxDepth)
    {
        _maxDepth = maxDepth;
    }

    public List<SizeF> GetSizes()
    {
        return _sizes;
    }

    public List<DescriptorProvider> GetLabels()
    {
        return _labels;
    }

    public List<TextNode8> GetUsedItems()
    {
        return _usedItems;
    }

    internal int GetCount()
    {
        return _count;
    }

    public bool IsDirty()
    {
        return _dirty;
    }

    public void SetDirty(bool dirty)
    {
        _dirty = dirty;
    }

    /// <summary>
    /// Recurses through children: an inline child with a block descends into that block, and an
    /// inline child without one is removed after the loop, since the list cannot change while it is
    /// being enumerated. Owners are added once per occurrence, so an item owned by X with two leaf
    /// children also owned by X gives X the list [1, 1, 1].
    /// </summary>
    private void RegisterElement(LayoutElement2 element, int index)
    {
        var toRemove = new List<LayoutElement3>();
        _maxDepth = Math.Max(index, _maxDepth);

        if (!_indexMap.ContainsKey(element.GetOwner()))
        {
            _indexMap[element.GetOwner()] = new List<int>();
        }

        _indexMap[element.GetOwner()].Add(index);

        foreach (LayoutElement3 child in element.Children)
        {
            InlineElement inline = child as InlineElement;
            if (inline != null)
            {
                if (inline.GetBlock() != null)
                {
                    RegisterElement(inline.GetBlock(), index);
                }
                else
                {
                    toRemove.Add(child);
                }
            }

            LayoutElement2 nested = child as LayoutElement2;
            if (nested != null)
            {
                RegisterElement(nested, index);
            }
            else
            {
                if (!_indexMap.ContainsKey(child.GetOwner()))
                {
                    _indexMap[child.GetOwner()] = new List<int>();
                }

                _indexMap[child.GetOwner()].Add(index);
            }
        }

        foreach (LayoutElement3 child in toRemove)
        {
            element.Children.Remove(child);
        }
    }

    public void Add3(TextNode8 item, DescriptorProvider label, SizeF size)
    {
        _usedItems.Add(item);
        _labels.Add(label);
        _sizes.Add(size);
        // Incrementing first makes indexes start at 1 and keeps each index equal to the lists' new
        // length.
        _count++;
        RegisterElement(item, _count);
    }

    public void RegisterKey(ElementModel model)
    {
        var indexes = new List<int>();
        for (int i = 1; i <= _count; i++)
        {
            indexes.Add(i);
        }

        // Maps the model to every index from 1 to _count. Dictionary.Add throws if the model is
        // already mapped.
        _indexMap.Add((IPlacementLayout)model, indexes);
    }

    public int GetFirstIndex(IPlacementLayout layout)
    {
        if (!_indexMap.ContainsKey(layout))
        {
            // Unknown layouts default to index 1.
            return 1;
        }

        return _indexMap[layout][0];
    }

    public int GetIndexCount(IPlacementLayout layout)
    {
        if (_indexMap.ContainsKey(layout))
        {
            return _indexMap[layout].Count;
        }

        // Falls back to the parent's list; the key lookup throws if the parent is not mapped
        // either.
        return _indexMap[(IPlacementLayout)((ConfigNode2)layout).GetParent()].Count;
    }
}

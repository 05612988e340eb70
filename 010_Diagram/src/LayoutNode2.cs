/*
 * Node of a layered layout. Each node sits on a Level, has an Order within that level and a
 * horizontal Position at its centre, and links to its Parents and Children. A node with no
 * LayoutNode3 is a placeholder. The static median helpers derive a node's target order or position
 * from its neighbours, and SortByKey reorders a level by such keys.
 */
using System;
using System.Collections.Generic;

internal sealed class LayoutNode2
{
    // Fields
    public readonly LayoutNode3 Shape;

    public readonly int Level;

    public readonly double Width;

    public readonly double Height;

    /// <summary>
    /// Rank within the level; it is mutable and is read by MedianOrder.
    /// </summary>
    public int Order;

    /// <summary>
    /// Centre coordinate: Left and Right are Position minus and plus half of Width.
    /// </summary>
    public double Position;

    public readonly List<LayoutNode2> Parents = new List<LayoutNode2>();

    public readonly List<LayoutNode2> Children = new List<LayoutNode2>();

    // Methods
    /// <summary>
    /// Initializes a new instance of the <see cref="LayoutNode2"/> class.
    /// </summary>
    public LayoutNode2(LayoutNode3 node, int index, double width, double height)
    {
        this.Shape = node;
        this.Level = index;
        this.Width = width;
        this.Height = height;
    }

    /// <summary>
    /// Gets a value indicating whether this instance is a placeholder.
    /// </summary>
    public bool IsPlaceholder()
    {
        return (this.Shape == null);
    }

    public double Left()
    {
        return (this.Position - (this.Width / 2d));
    }

    public double Right()
    {
        return (this.Position + (this.Width / 2d));
    }

    /// <summary>
    /// Records the link on both sides; calling it twice for the same pair stores duplicates.
    /// </summary>
    public static void LinkNodes(LayoutNode2 super, LayoutNode2 sub)
    {
        super.Children.Add(sub);
        sub.Parents.Add(super);
    }

    /// <summary>
    /// With no neighbours it returns current, and with one it returns that neighbour's Order;
    /// otherwise it returns the median of the sorted orders. Example: orders 4, 1, 7, 2 sort to 1,
    /// 2, 4, 7 and give 3.
    /// </summary>
    public static double MedianOrder(List<LayoutNode2> others, double current)
    {
        if (others.Count == 0)
        {
            return current;
        }
        if (others.Count == 1)
        {
            return others[0].Order;
        }
        double[] candidates = new double[others.Count];
        for (int i = 0; i < others.Count; i++)
        {
            candidates[i] = others[i].Order;
        }
        Array.Sort<double>(candidates);
        return Median(candidates);
    }

    /// <summary>
    /// Applies the same rule as MedianOrder, but to Position.
    /// </summary>
    public static double MedianPosition(List<LayoutNode2> others, double current)
    {
        if (others.Count == 0)
        {
            return current;
        }
        if (others.Count == 1)
        {
            return others[0].Position;
        }
        double[] candidates = new double[others.Count];
        for (int i = 0; i < others.Count; i++)
        {
            candidates[i] = others[i].Position;
        }
        Array.Sort<double>(candidates);
        return Median(candidates);
    }

    /// <summary>
    /// Expects sorted, non-empty input; an odd length takes the middle value, and an even length
    /// averages the two middle values.
    /// </summary>
    private static double Median(double[] candidates)
    {
        int len = candidates.Length;
        if ((len & 1) == 1)
        {
            return candidates[len / 2];
        }
        return ((candidates[(len / 2) - 1] + candidates[len / 2]) / 2d);
    }

    /// <summary>
    /// Stable insertion sort on keys that moves nodes in step, so each node keeps its key and equal
    /// keys keep their order. Both lists are changed in place, and keys needs at least nodes.Count
    /// entries.
    /// </summary>
    public static void SortByKey(List<LayoutNode2> nodes, double[] keys)
    {
        for (int i = 1; i < nodes.Count; i++)
        {
            LayoutNode2 currentNode = nodes[i];
            double currentKey = keys[i];
            int j = i - 1;
            while ((j >= 0) && (keys[j] > currentKey))
            {
                nodes[j + 1] = nodes[j];
                keys[j + 1] = keys[j];
                j--;
            }
            nodes[j + 1] = currentNode;
            keys[j + 1] = currentKey;
        }
    }
}

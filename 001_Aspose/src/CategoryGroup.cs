/*
 * Node of a tree of titled groups. Each node stores an amount, box coordinates and sizes, a
 * parent, a label and a level. A node whose Children list is null or empty counts as a leaf.
 * GetTotal and GetLeaves both recurse through Children, and both treat that leaf test the same
 * way.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class CategoryGroup
{
    // Fields
    private int sequence;

    private string title;

    /// <summary>
    /// Read only while the node has no children. Once children exist, GetTotal ignores it.
    /// </summary>
    private double amount;

    private double left;

    private double top;

    private double right;

    private double bottom;

    private double width;

    private double height;

    private double depth;

    [FieldFlag]
    internal CategoryGroup Parent;

    [FieldFlag]
    internal CategoryLabel Label;

    /// <summary>
    /// Untyped list. Each foreach casts its elements to CategoryGroup, so an element of any other
    /// type throws InvalidCastException during the walk.
    /// </summary>
    internal ArrayList Children;

    internal int Level;

    // Methods
    internal int GetSequence()
    {
        return this.sequence;
    }

    internal void SetSequence(int value)
    {
        this.sequence = value;
    }

    internal string GetTitle()
    {
        return this.title;
    }

    internal void SetTitle(string value)
    {
        this.title = value;
    }

    /// <summary>
    /// Gets the amount of a leaf, or the sum of the totals of the children.
    /// </summary>
    internal double GetTotal()
    {
        // Example: children A (amount 2, a leaf) and B (whose children have amounts 1 and 4) give
        // a total of 2 + 5 = 7. B's own amount is not counted.
        if (this.Children == null || this.Children.Count == 0)
        {
            return this.amount;
        }

        double total = 0;
        foreach (CategoryGroup child in this.Children)
        {
            total += child.GetTotal();
        }

        return total;
    }

    internal void SetAmount(double value)
    {
        this.amount = value;
    }

    internal double GetLeft()
    {
        return this.left;
    }

    internal void SetLeft(double value)
    {
        this.left = value;
    }

    internal double GetTop()
    {
        return this.top;
    }

    internal void SetTop(double value)
    {
        this.top = value;
    }

    internal double GetRight()
    {
        return this.right;
    }

    internal void SetRight(double value)
    {
        this.right = value;
    }

    internal double GetBottom()
    {
        return this.bottom;
    }

    internal void SetBottom(double value)
    {
        this.bottom = value;
    }

    internal double GetWidth()
    {
        return this.width;
    }

    internal void SetWidth(double value)
    {
        this.width = value;
    }

    internal double GetHeight()
    {
        return this.height;
    }

    internal void SetHeight(double value)
    {
        this.height = value;
    }

    internal double GetDepth()
    {
        return this.depth;
    }

    internal void SetDepth(double value)
    {
        this.depth = value;
    }

    /// <summary>
    /// Gets all groups without children below this one.
    /// </summary>
    internal List<CategoryGroup> GetLeaves()
    {
        var leaves = new List<CategoryGroup>();
        // Leaves come out depth-first in stored child order, and a group that is itself a leaf
        // returns a list holding just itself.
        this.CollectLeaves(leaves, this);
        return leaves;
    }

    private void CollectLeaves(List<CategoryGroup> leaves, CategoryGroup group)
    {
        if (group.Children == null || group.Children.Count == 0)
        {
            leaves.Add(group);
            return;
        }

        foreach (CategoryGroup child in group.Children)
        {
            this.CollectLeaves(leaves, child);
        }
    }
}

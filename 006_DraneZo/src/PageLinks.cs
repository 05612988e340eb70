using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// A group of child nodes with its placed link areas and its geometry.
/// </summary>
internal sealed class PageLinks : IAttachable, System.IDisposable
{
    /// <summary>
    /// A contained link area
    /// </summary>
    internal sealed class LinkArea
    {
        private int index;
        private RectangleF bounds;

        /// <summary>
        /// Constructor
        /// </summary>
        internal LinkArea(int index, RectangleF bounds)
        {
            this.index = index;
            this.bounds = bounds;
        }

        /// <summary>
        /// Index of the area
        /// </summary>
        internal int GetIndex()
        {
            return this.index;
        }

        /// <summary>
        /// Bounds of the area
        /// </summary>
        internal RectangleF GetBounds()
        {
            return this.bounds;
        }
    }

    /// <summary>
    /// The six geometry values are stored independently. Setting width or height does not change
    /// right or bottom, so callers keep them consistent.
    /// </summary>
    float left;

    float top;

    float right;

    float bottom;

    float width;

    float height;

    /// <summary>
    /// Contained childs
    /// </summary>
    private List<IAttachable> children = new List<IAttachable>();

    /// <summary>
    /// Contained link areas
    /// </summary>
    private List<LinkArea> placements = new List<LinkArea>();

    /// <summary>
    /// List of link areas
    /// </summary>
    internal List<LinkArea> GetPlacements()
    {
        return placements;
    }

    /// <summary>
    /// List of child nodes (subtrees)
    /// </summary>
    public List<IAttachable> GetChildren()
    {
        return children;
    }

    public float GetLeft()
    {
        return left;
    }

    public void SetLeft(float value)
    {
        left = value;
    }

    public float GetTop()
    {
        return top;
    }

    public void SetTop(float value)
    {
        top = value;
    }

    public float GetRight()
    {
        return right;
    }

    public void SetRight(float value)
    {
        right = value;
    }

    public float GetBottom()
    {
        return bottom;
    }

    public void SetBottom(float value)
    {
        bottom = value;
    }

    public float GetWidth()
    {
        return width;
    }

    public void SetWidth(float value)
    {
        width = value;
    }

    public float GetHeight()
    {
        return height;
    }

    public void SetHeight(float value)
    {
        height = value;
    }

    /// <summary>
    /// Passes itself to the visitor, so the visitor picks its PageLinks overload.
    /// </summary>
    public void Attach(IVisitor7 visitor)
    {
        visitor.Visit(this);
    }

    /// <summary>
    /// Disposes all childs and clears the link areas
    /// </summary>
    public void Dispose()
    {
        // A null children list marks a finished Dispose, so a second call returns at once. After
        // Dispose, both list getters return null.
        if (children == null)
            return;

        // Children are disposed before the lists are cleared. If a child throws, both lists stay
        // intact and a later call disposes every child again.
        foreach (IAttachable tempItem in children)
            tempItem.Dispose();
        children.Clear();
        children = null;
        placements.Clear();
        placements = null;
    }
}

/*
 * Defines an element that takes no text or comments and accepts only two exact child types through
 * PrependText. GetChildren collects the children that are SpannedCell instances. GetChildAt
 * indexes that list from one at the front, or from minus one at the back.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Element whose children are cells.
/// </summary>
internal sealed class ContainerNode : Element3
{
    public ContainerNode()
    {
    }

    public override string TagName
    {
        get { return StringResolver.Resolve(-1069092964); }
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.None; }
    }

    protected internal override void PrependText<T>(T child)
    {
        if (ValueValidator2.IsNull(child))
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069092949));
        }
        // The test compares exact runtime types, so subclasses of ContainerElement or
        // PositionElement are refused.
        if (child.GetType() != typeof(ContainerElement) && child.GetType() != typeof(PositionElement))
        {
            throw new ArgumentException(StringResolver.Resolve(-1069092960), StringResolver.Resolve(-1069092998));
        }
    }

    public override bool AllowsChildren
    {
        get { return false; }
    }

    public override Element3 AppendComment(string comment)
    {
        throw new InvalidOperationException(StringResolver.Resolve(-1069093001));
    }

    public override Element3 Append(string text)
    {
        throw new InvalidOperationException(StringResolver.Resolve(-1069093001));
    }

    protected internal override void BeforeSerialize(ISerializationOptions options)
    {
    }

    public override HtmlNode CloneNode()
    {
        ContainerNode copy = new ContainerNode();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), copy.GetAttributes(), null);
        return copy;
    }

    /// <summary>
    /// Capacity starts at the full child count, children that are not SpannedCell are skipped, and
    /// TrimExcess then drops the unused capacity. With no matching children the result is an empty
    /// list.
    /// </summary>
    public List<SpannedCell> GetChildren()
    {
        List<SpannedCell> cells = new List<SpannedCell>(ChildElementCount());
        foreach (HtmlNode node in ChildElements())
        {
            SpannedCell cell = node as SpannedCell;
            if (cell != null)
            {
                cells.Add(cell);
            }
        }
        cells.TrimExcess();
        return cells;
    }

    /// <summary>
    /// Index zero always throws, and so does a magnitude above the cell count. Positive values are
    /// one-based from the front and negative ones count from the back. With 3 cells, 1 gives
    /// cells[0], -1 gives cells[2], -3 gives cells[0] and 4 throws.
    /// </summary>
    public SpannedCell GetChildAt(int index)
    {
        if (index == 0)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069093181), index, StringResolver.Resolve(-1069093700));
        }
        List<SpannedCell> cells = GetChildren();
        int count = cells.Count;
        if (Math.Abs(index) > count)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069093160), index, StringResolver.Resolve(-1069093163) + count.ToString());
        }
        if (index > 0)
        {
            return cells[index - 1].As<SpannedCell>();
        }
        return cells[count + index].As<SpannedCell>();
    }
}

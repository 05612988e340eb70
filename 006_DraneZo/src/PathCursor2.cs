/*
 * Places a box into the space left in a SizedItem2, whole if it fits and otherwise split by a
 * handler picked from the box's type. The pieces go into the registry of the TableBuilder2 passed
 * to SetOwner, which must be set before any split.
 */
using System.Collections.Generic;

internal sealed class PathCursor2
{
    private TableBuilder2 endnoteController;
    protected TableBuilder2 GetOwner()
    {
        return this.endnoteController;
    }

    public void SetOwner(TableBuilder2 owner)
    {
        this.endnoteController = owner;
    }

    public bool TryAdjust(SizedItem2 isinst, bdi box)
    {
        if (box is EmptyElement)
        {
            return false;
        }

        // Any box other than EmptyElement must be a DrawableElement, or this cast throws.
        var extBox = (DrawableElement)box;
        var currentBottom = isinst.GetOuterHeight();
        var contentHeight = isinst.GetSize().Height;

        if (currentBottom >= contentHeight)
        {
            return false;
        }

        // Height 100 and outer height 60 leave 40: a 30-high box is placed whole, while a 40- or
        // 50-high box goes to TrySplit.
        var remain = isinst.GetSize().Height - isinst.GetOuterHeight();
        if (remain > extBox.GetSize().Height)
        {
            var height = isinst.SumChildHeights();
            extBox.MoveVertical(height);
            isinst.AddChild(extBox);
            return true;
        }

        return this.TrySplit(extBox, remain);
    }

    protected bool TrySplit(DrawableElement newBox, float remain)
    {
        var list = CreateHandler(newBox).Apply(remain, newBox);
        // Fewer than two pieces counts as no split, and only the first two pieces are inserted.
        if (list.Length > 1)
        {
            this.ReplaceRange(list);
            return true;
        }
        return false;
    }

    protected void ReplaceRange(DrawableElement[] boxs)
    {
        var lists = new List<bdi>();

        // One item taken from the registry, then the two pieces, then items taken until bvoq is
        // true are all handed back in that order.
        lists.Add(this.GetOwner().GetRegistry().__n63728d93ff4adae461b5b05a());
        lists.Add(boxs[0]);
        lists.Add(boxs[1]);

        while (!this.GetOwner().GetRegistry().bvoq())
        {
            lists.Add(this.GetOwner().GetRegistry().__n63728d93ff4adae461b5b05a());
        }

        foreach (var item in lists)
        {
            this.GetOwner().GetRegistry().__n741cc4b9b12835f877aae1aa(item);
        }
    }

    public FilterEffectBase CreateHandler(DrawableElement box)
    {
        // The first matching type wins; any other box gets SingleElementSegmenter.
        if (box is ResizableElement)
        {
            return new PathSplitter(this);
        }
        if (box is StackedLayoutBox)
        {
            return new PathTrimmer(this);
        }
        if (box is GraphicElement2)
        {
            return new PathSegmenter(this);
        }
        return new SingleElementSegmenter(this);
    }
}

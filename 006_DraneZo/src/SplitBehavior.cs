// File: SplitBehavior.cs
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Fits layout items into an area's remaining height. An item that does not fit is split, and its
/// parts go back into the container's queue. SetContainer must be called before any split, because
/// ReplaceRange reads the queue through it.
/// </summary>
internal sealed class SplitBehavior
{
    private MeasureContext container;

    protected MeasureContext GetContainer()
    {
        return container;
    }

    public void SetContainer(MeasureContext value)
    {
        container = value;
    }

    /// <summary>
    /// DocumentElement2 items are never placed, and any other item must be an AnnotationBase or the
    /// cast throws. Returns false once used height reaches the area height. An item is placed only
    /// when it is strictly shorter than the space left; with height 100 and 70 used, a 30-high item
    /// is split instead.
    /// </summary>
    public bool TryBreak(SizedCollection area, LayoutItem item)
    {
        if (item is DocumentElement2)
        {
            return false;
        }

        AnnotationBase annotation = (AnnotationBase)item;
        float used = area.GetUsedHeight();
        SizeF size = area.Size();
        if (!(used < size.Height))
        {
            return false;
        }

        float remaining = area.Size().Height - area.GetUsedHeight();
        if (remaining > annotation.Size().Height)
        {
            float top = area.GetCurrentOffset();
            annotation.SetTop(top);
            area.AddItem(annotation);
            return true;
        }

        return TrySplit(annotation, remaining);
    }

    /// <summary>
    /// Succeeds only when the splitter returns two or more parts. With one part or none, the queue
    /// is left unchanged.
    /// </summary>
    protected bool TrySplit(AnnotationBase annotation, float height)
    {
        PathSplitter splitter = CreateSplitter(annotation);
        AnnotationBase[] parts = splitter.Split(height, annotation);
        if (parts.Length > 1)
        {
            ReplaceRange(parts);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Rebuilds the queue as its old head, then parts 0 and 1, then the remaining items in order.
    /// Parts after the second are not queued.
    /// </summary>
    protected void ReplaceRange(AnnotationBase[] parts)
    {
        List<LayoutItem> items = new List<LayoutItem>();
        items.Add(GetContainer().GetQueue().Dequeue());
        items.Add((LayoutItem)parts[0]);
        items.Add((LayoutItem)parts[1]);
        while (!GetContainer().GetQueue().IsEmpty())
        {
            items.Add(GetContainer().GetQueue().Dequeue());
        }

        foreach (LayoutItem item in items)
        {
            GetContainer().GetQueue().Enqueue(item);
        }
    }

    /// <summary>
    /// Picks a splitter by runtime type, checked in the order DrawableShape, TextElement5,
    /// ShapeBuilder. Anything else gets SingleItemSource, and each splitter is given this behavior.
    /// </summary>
    public PathSplitter CreateSplitter(AnnotationBase annotation)
    {
        if (annotation is DrawableShape)
        {
            return new PathLengthSplitter(this);
        }

        if (annotation is TextElement5)
        {
            return new TextSplitter(this);
        }

        if (annotation is ShapeBuilder)
        {
            return new PolylineSplitter(this);
        }

        return new SingleItemSource(this);
    }
}

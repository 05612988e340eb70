/*
 * Keeps graphics paths in step with a CollectionCloner owner. Capture stores the owner's current
 * paths in Payload, Unlock appends deep copies of that Payload back to the owner, and Refresh
 * turns each TextBlock2 in Items into a positioned path on the owner. Apply empties both Payload
 * and Items, and GetTag produces an independent copy.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;

internal sealed class ShapeLayer : RenderableBase<IList<GraphicsPath2>, CollectionCloner, TextBlock2>
{
    public override void SetOwner(CollectionCloner owner)
    {
        base.SetOwner(owner);

        if (Owner == null)
        {
            // Clearing the owner resets both dirty slots.
            Dirty[512] = false;
            Dirty[1024] = false;
            return;
        }

        // A non-empty list sets its slot to true; an empty list leaves the slot unchanged rather
        // than clearing it.
        if (owner.GetItems().Count > 0)
        {
            Dirty[512] = true;
        }

        if (owner.GetSecondaryItems().Count > 0)
        {
            Dirty[1024] = true;
        }
    }

    public override void Apply()
    {
        if (Payload != null)
        {
            Payload.Clear();
        }

        if (Items != null)
        {
            Items.Clear();
        }
    }

    public override void Reset()
    {
        Owner = new CollectionCloner();
    }

    /// <summary>
    /// True when there is nothing captured, whether Payload is null or empty.
    /// </summary>
    public override bool IsApplied()
    {
        if (Payload == null || Payload.Count == 0)
            return true;
        return false;
    }

    public override void Capture()
    {
        // The list is new, but it holds the owner's own path objects, so later edits to those
        // paths are visible in Payload.
        IList<GraphicsPath2> paths = new List<GraphicsPath2>();
        foreach (GraphicsPath2 path in Owner.GetItems())
        {
            paths.Add(path);
        }
        Payload = paths;
    }

    public override void Unlock()
    {
        if (Payload != null)
        {
            foreach (GraphicsPath2 path in Payload)
            {
                // Appends without clearing the owner's items first, so calling Unlock twice adds
                // each path twice.
                Owner.GetItems().Add(path.DeepCopy());
            }
        }
    }

    public override void Refresh()
    {
        if (Items == null || Items.Count == 0)
            return;
        // Ensures there is an owner to receive the generated paths.
        if (Owner == null)
            Reset();
        foreach (TextBlock2 block in Items)
        {
            // Only the first path produced for the block's text and font is used.
            GraphicsPath2 path = GraphicsPath2.FromString(block.GetText(), block.GetFont())[0];
            // The path's GetTree is applied before its matrix is replaced on the next line, so
            // that transform is kept.
            path.ApplyMatrix(path.GetTree());
            // Sets a vertical offset equal to the negated foah of the block's font.
            path.SetMatrix(new TransformMatrix4(1, 0, 0, 1, 0, -block.GetFont().foah()));
            // The block's own transform is appended after that offset.
            path.GetTree().ffsh(block.GetTree(), MatrixOrder.Append);
            Owner.GetItems().Add(path);
        }
    }

    public override object GetTag()
    {
        ShapeLayer copy = new ShapeLayer();
        Merge(copy);
        // An empty Payload is not copied, leaving the copy's Payload as Merge set it.
        if (Payload != null)
        {
            if (Payload.Count > 0)
            {
                IList<GraphicsPath2> paths = new List<GraphicsPath2>();
                foreach (GraphicsPath2 path in Payload)
                {
                    paths.Add(path.DeepCopy());
                }
                copy.Payload = paths;
            }
        }

        if (Owner != null)
            copy.Owner = (CollectionCloner) Owner.GetTag();
        return copy;
    }
}

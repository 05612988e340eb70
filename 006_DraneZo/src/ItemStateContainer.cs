/*
 * Keeps a ClipPath owner together with a saved NodeGroup payload and a list of TextBlockBuilder2
 * items, and moves group items between them. Capture snapshots the owner's group items into the
 * payload, and Unlock appends a clone of that payload back to the owner. Refresh copies the
 * pending builders into the owner.
 */
using System.Collections.Generic;

internal sealed class ItemStateContainer : RenderableBase<NodeGroup, ClipPath, TextBlockBuilder2>
{
    public ItemStateContainer()
    {
        Owner = new ClipPath();
    }

    public override void Apply()
    {
        Payload = null;
        if (Items != null)
        {
            Items.Clear();
        }
    }

    public override void Reset()
    {
        Owner = new ClipPath();
    }

    /// <summary>
    /// Counts as applied when no payload exists or the saved group has no children, which is the
    /// state Apply leaves behind.
    /// </summary>
    public override bool IsApplied()
    {
        if (Payload == null)
        {
            return true;
        }
        return Payload.GetChildren().Count == 0;
    }

    public override void Capture()
    {
        NodeGroup group = new NodeGroup();
        foreach (IGroupItem item in Owner.GetGroupItems())
        {
            group.GetChildren().Add(item);
        }
        WritePayload(group);
    }

    /// <summary>
    /// Needs a prior Capture or an assigned Payload; a null Payload makes the Clone call throw.
    /// </summary>
    public override void Unlock()
    {
        IList<IGroupItem> items = Owner.GetGroupItems();
        items.Add((IGroupItem)(NodeGroup)Payload.Clone());
    }

    public override void Refresh()
    {
        if (Items == null || Items.Count == 0)
        {
            return;
        }
        if (Owner == null)
        {
            Reset();
        }
        foreach (TextBlockBuilder2 builder in Items)
        {
            Owner.GetBlockBuilders().Add(builder);
        }
    }

    public override object GetTag()
    {
        ItemStateContainer copy = new ItemStateContainer();
        // Base state is merged first; payload and owner are then replaced by clones, so the copy
        // does not share them with this instance.
        base.Merge(copy);
        if (Payload != null)
        {
            copy.Payload = (NodeGroup)Payload.Clone();
        }
        if (Owner != null)
        {
            copy.Owner = (ClipPath)Owner.Clone();
        }
        return copy;
    }
}
